/*
 * Button handlers that load scenes by build index: 0 for the main menu, 1 for level choice and 2
 * for every game start, whatever the level argument.
 */
using UnityEngine;

public class buttonBehaviour : MonoBehaviour {

	public void startChooseLevel () {
		Application.LoadLevel (1);
	}

	public void startGameOnLevel (int level) {
		Application.LoadLevel (2);
	}

    public void startGameOnNextLevel()
    {
        Application.LoadLevel(2);
    }

    public void startGameOnThisLevel()
    {
        Application.LoadLevel(2);
    }

	public void startMainMenu () {
		Application.LoadLevel (0);
	}
}
