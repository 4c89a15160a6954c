/*
 * Shows a rate prompt every showRateCount starts until the player rates, counting starts in
 * PlayerPrefs. Start registers itself as both buttons' listener before the isRated check, and
 * ButtonClick closes the dialog the way it was opened: through the animator's showRate parameter
 * when one is set, else by toggling rateDialog.
 */
using UnityEngine;

public class RateController : MonoBehaviour, iButtonListener
{
    public int showRateCount;
    public string gameURLAndroid;
    public string gameURLiOS;

    private int levelStartCount;

    public ButtonScript rateButton;
    public ButtonScript cancelButton;

    public Animator rateContainerAnimator;
    public GameObject rateDialog;

    void Start() {
        if (rateButton) {
            rateButton.listener = this;
        }
        if (cancelButton) {
            cancelButton.listener = this;
        }

        int isRated = PlayerPrefs.GetInt ("isRated");
        print ("isRated = "+isRated);
        if (isRated == 1) {
            return;
        }

        // A missing key reads as 0; with showRateCount 3 the stored values go 1, 2, then the third
        // start shows the dialog and stores 0.
        levelStartCount = PlayerPrefs.GetInt ("levelStartCount");
        print ("levelStartCount = "+levelStartCount);
        levelStartCount++;

        if (levelStartCount >= showRateCount) {
            print ("show rate window...");
            if(rateContainerAnimator != null) {
            	rateContainerAnimator.SetInteger ("showRate", 1);
            } else {
                rateDialog.SetActive (true);
            }
            PlayerPrefs.SetInt ("levelStartCount", 0);
        } else {
            print ("save levelStartCount = "+levelStartCount);
            PlayerPrefs.SetInt ("levelStartCount", levelStartCount);
        }

    }

    public void ButtonClick(iTagable tagable) {
        print ("button pressed");
        // Tag 0 opens the iOS or Android URL and sets isRated, so later Starts return early; any
        // other tag only closes the dialog.
        if (tagable.getTag () == 0) {
            Application.OpenURL (Application.platform == RuntimePlatform.IPhonePlayer ? gameURLiOS : gameURLAndroid);
            PlayerPrefs.SetInt ("isRated", 1);
        }
        if(rateContainerAnimator != null) {
            rateContainerAnimator.SetInteger ("showRate", 0);
        } else {
            rateDialog.SetActive (false);
        }
    }
}
