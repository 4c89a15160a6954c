/*
 * Shows help animations through one Animator integer parameter; each help id indexes the parallel
 * arrays onStatus, startEvent, finishCondition, animationVariableValue and repeat. setStatus
 * selects the still-active helps whose onStatus includes the status. notifyEvent then finishes
 * helps whose condition matches and, if no help is showing, starts the first one whose startEvent
 * matches. A finished help that is not set to repeat is dropped for good.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserHelp : MonoBehaviour {
	int[] activeHelps = new int[0];

	Animator animator;

	int currentHelp = -1;

	public string[] onStatus = new string[0];
	public string[] startEvent = new string[0];
	public string[] finishCondition = new string[0];
	public int[] animationVariableValue = new int[0];
	public bool[] repeat = new bool[0];
	public string animationVariableName;
	int[] statusHelps;
	int statusHelpCount;

	void Awake () {
		// Nulled before loadData so that, unless loadData fills it, every id from 0 to
		// startEvent.Length-1 starts active.
		activeHelps = null;
		loadData();
		if (activeHelps == null) {
			activeHelps = new int[startEvent.Length];
			for(int i=0;i<activeHelps.Length;i++){
				activeHelps[i]=i;
			}
		}
		animator = GetComponent<Animator> ();
		if (animator == null) {
			throw new UnityException("UserHelp could be used only with Animator attribute.");
		}
	}

	void loadData(){
	}

	public void setStatus(string status){
		print("status = "+status);
		if (currentHelp!=-1  && !isEventExist (onStatus[currentHelp], status)) {
			stopHelp(currentHelp);
		}
		statusHelpCount=0;
		// Sized for all active helps, but only the first statusHelpCount entries are valid. With
		// onStatus {"menu","game,menu","*"} and status "game", the entries are {1,2} and the count
		// is 2.
		statusHelps = new int[activeHelps.Length];
		for (int i=0; i<activeHelps.Length; i++) {
			print (statusHelpCount + " status "+ onStatus[activeHelps[i]]+"-"+status+" + "+onStatus[activeHelps[i]].Contains(status));
			if (isEventExist (onStatus[activeHelps[i]], status)) {
				statusHelps[statusHelpCount] = activeHelps[i];
				statusHelpCount ++;
			}
		}
		print ("active helps+ "+statusHelpCount);
		for(int i=0;i<statusHelpCount;i++){
			print(statusHelps[i]);
		}
		print ("active helps-");
	}

	public void notifyEvent(string gameEvent){
		print("gameEvent = "+gameEvent);
		finishHelps (gameEvent);
		if (currentHelp == -1) {
			startHelps(gameEvent);
		}
	}
	void startHelps(string gameEvent){
		for (int i=0; i<statusHelpCount; i++) {
			if (isEventExist(startEvent[statusHelps[i]], gameEvent)) {
				animator.SetInteger (animationVariableName,animationVariableValue[statusHelps[i]]);
				currentHelp = statusHelps[i];
				break;
			}
		}
	}
	void finishHelps(string gameEvent){
		// Walks backwards because finishHelp removes the current entry and shifts the later ones
		// down. A condition starting with "!" is checked even when its help is not showing; other
		// conditions are checked only for the shown help.
		for (int i=statusHelpCount-1; i>=0; i--) {
			if (finishCondition[statusHelps[i]].StartsWith("!") || statusHelps[i]==currentHelp) {
				string condition = finishCondition[statusHelps[i]];
				if (condition.StartsWith("!")) {
					condition = condition.Substring(1);
				}
				if (isEventExist(condition, gameEvent)) {
					stopHelp(statusHelps[i]);
					if (!repeat[statusHelps[i]]) {
						finishHelp(statusHelps[i]);
					}
				}
			}
		}
	}

	bool isEventExist(string condition, string gameEvent){
		if (condition.Equals ("*")) {
			return true;
		}
		// Wrapping both sides in commas matches whole items only, so the condition "a,bc" does not
		// match the event "b".
		return ("," + condition + ",").Contains ("," + gameEvent + ",");
	}

	void stopHelp(int id){
		if (currentHelp == id) {
			animator.SetInteger (animationVariableName, 0);
			currentHelp = -1;
		}
	}

	void finishHelp(int id){
		for(int i=0;i<statusHelpCount;i++){
			if(statusHelps[i]==id){
				List<int> tempList = new List<int>(statusHelps);
				tempList.RemoveAt(i);
				statusHelps = tempList.ToArray();
				break;
			}
		}
		statusHelpCount--;

		for(int i=0;i<activeHelps.Length;i++){
			if(activeHelps[i]==id){
				List<int> tempList = new List<int>(activeHelps);
				tempList.RemoveAt(i);
				activeHelps = tempList.ToArray();
				break;
			}
		}
	}
}
