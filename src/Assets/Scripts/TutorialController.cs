/*
 * Runs a five-step tutorial: helpValue marks each step done (1) or not (0), and playNextHelp picks
 * the first undone step. Steps 0 to 2 set the animator state, show a message and activate flags
 * under the road's "flags" child, and collecting flags completes them. Steps 3 and 4 are completed
 * by itemCollected, which shows a hint and enables the BoxCollider2D; the next tap restores the
 * previous message. When all five steps are done, the last message and the finish dialog appear at
 * the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {

	public Animator tutorialAnimator;
	public Text message;
	public GameObject finishTutorialDialog;

	private Transform road;

	private bool showHint;

	private int collectedFlags;

	private string [] helpMessages = new string[]{
		"Rotate your device to drive FORWARD and reach flag",
		"Great! Now rotate your device to drive BACKWARD and reach flag",
		"OK, now go around the track and collect all flags!",
		"Collect coins and improve your car. Check out Garage for this. (Tap to close)",
		"Your car need fuel to gravitate to track. Do not let out of fuel. (Tap to close)",
		"Now you are ready! Return to main menu and start playing!"
	};

	/// <summary>
	/// Indices 0 to 4 pair with helpMessages 0 to 4; message 5 appears only when every step is
	/// done.
	/// </summary>
	private int [] helpValue = new int[]{0,0,0,0,0};

	private int currentHelp = -1;
	/// <summary>
	/// The step that was showing before a hint, restored when the hint is tapped away; -1 means
	/// none.
	/// </summary>
	private int tmpLastHelp = -1;

	// Use this for initialization
	void Start () {
		road = GameObject.Find ("Road").transform.GetChild (0);

		if (road == null) {
			return;
		}

		playNextHelp ();
	}

	void playNextHelp() {
		bool isPlayed = false;
		for (int i = 0; i < helpValue.Length; i ++) {
						if (helpValue [i] == 0) {
								currentHelp = i;
								isPlayed = true;
								break;
						}
		}

		if (isPlayed) {
            // Steps 3 and 4 are only selected here. Their hints wait for itemCollected.
            if (currentHelp < 3)
            {
                showHelp(currentHelp);
                showFlags(currentHelp);
            }
        } else {
				showHelp (-1);
				message.text = helpMessages [5];
				finishTutorialDialog.SetActive(true);
				finishTutorialDialog.transform.parent = Camera.main.transform;
				finishTutorialDialog.transform.position = new Vector2(Camera.main.transform.position.x,Camera.main.transform.position.y);
		}
	}

	void showFlags(int currentHelp) {
		if(currentHelp == 0) {
			Transform f = road.FindChild("flags").GetChild(0);
			f.gameObject.SetActive(true);
		}

		if(currentHelp == 1) {
			// Flag 5 is the target for the backward step; step 2 activates every flag, including 0
			// and 5 again.
			Transform f = road.FindChild("flags").GetChild(5);
			f.gameObject.SetActive(true);
		}

		if(currentHelp == 2) {
			for(int i = 0, l = road.FindChild("flags").childCount; i < l; i ++){
				Transform f = road.FindChild("flags").GetChild(i);
				f.gameObject.SetActive(true);
			}
		}
	}

	void showHelp(int helpIndex) {
		// The animator state is index + 1, so -1 gives state 0 and steps 0 to 4 give states 1 to
		// 5.
		tutorialAnimator.SetInteger("state", helpIndex + 1);

		message.text = string.Empty;

		if (helpIndex == -1)
						return;
		message.text = helpMessages [helpIndex];
	}

	public void itemCollected(int itemType) {
		// Each item type hints only once; collecting it after its step is done changes nothing.
		if (helpValue [itemType] == 0) {
			tmpLastHelp = currentHelp;
			showHint = true;
			GetComponent<BoxCollider2D>().enabled = true;
			showHelp(itemType);
			setTutorialDone(itemType);
		}
	}

	public void flagCollected(GameObject flag) {
		flag.SetActive (false);

		if (currentHelp < 2) {
				setTutorialDone (currentHelp);
				playNextHelp ();
		} else {
				collectedFlags ++;
				// Only flags collected during step 2 are counted, so step 2 finishes on the sixth
				// flag taken after it began.
				if (collectedFlags == 6) {
						setTutorialDone (currentHelp);
						playNextHelp ();
				}
		}
	}

	void setTutorialDone(int tutorialIndex) {
		helpValue [tutorialIndex] = 1;
	}

	void Update() {
		if (showHint && Input.GetMouseButtonDown (0)) {
			tutorialAnimator.SetInteger("state", 0);
			message.text = string.Empty;
			showHint = false;
			GetComponent<BoxCollider2D>().enabled = false;
			showHelp(tmpLastHelp);
			if (tmpLastHelp != -1) {
				message.text = helpMessages [tmpLastHelp];
			}
			tmpLastHelp = -1;
			// Once past step 2, closing a hint moves on to the next undone item step or to the
			// finish dialog.
			if (currentHelp > 2) {
				playNextHelp ();
			}
		}
	}
}
