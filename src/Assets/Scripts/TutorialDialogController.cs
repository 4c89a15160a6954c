/*
 * Shows the dialog only on the first run, tracked by the PlayerPrefs "isShowed" flag. A click
 * reported by the cancel button hides it.
 */
using UnityEngine;

public class TutorialDialogController : MonoBehaviour, iButtonListener {

	public ButtonScript cancelButton;
	public GameObject dialog;

	// Use this for initialization
	void Start () {
		if (cancelButton) {
			cancelButton.listener = this;
		}

		int isShowed = PlayerPrefs.GetInt ("isShowed", 0);
		if (isShowed == 0) {
			dialog.SetActive(true);
			// The flag is set when the dialog is shown, so it does not return even if it is never
			// dismissed.
			PlayerPrefs.SetInt("isShowed", 1);
		}
	}
	
	public void ButtonClick(iTagable tagable){
		dialog.SetActive (false);
	}
}
