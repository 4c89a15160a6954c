/*
 * Routes mouse input to MouseListenner objects. On a press it hit-tests the listeners for the
 * current GameState state, highest orderInLayer first. The first hit gets a down call, then drag
 * calls whenever the pointer moves, then an up call on release. Listeners with no activeStates are
 * shared and are merged into every per-state list at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickManager : MonoBehaviour {
	bool isMouseDown = false;
	Vector3 lastMousePos;
	List<MouseListenner> commonListeners = new List<MouseListenner>();
	MultiDictioanary<int, MouseListenner> listenersByStates = new MultiDictioanary<int, MouseListenner>();
	MouseListenner draggedMouseListener;
	/// <summary>
	/// Start runs once, so only listeners registered before it are merged and sorted. Later ones
	/// are appended in arrival order.
	/// </summary>
	void Start () {
		foreach (KeyValuePair<int, List<MouseListenner>> v in listenersByStates.getStore()) {
			v.Value.AddRange(commonListeners);
			v.Value.Sort(sortByOrderInLayerDescending);
		}
	}
	public int sortByOrderInLayerDescending(MouseListenner v1, MouseListenner v2)
	{
		return v2.orderInLayer.CompareTo(v1.orderInLayer);
	}
	
	public static void addListener(MouseListenner listenner){
		ClickManager me = getMe ();
		if (me == null) {
			return;
		}
		if (listenner.activeStates.Length > 0) {
			for(int i=0;i<listenner.activeStates.Length;i++) {
				me.listenersByStates.Add (listenner.activeStates [i], listenner);
			}
		} else {
			me.commonListeners.Add(listenner);
		}
	}

	public static void removeListener(MouseListenner mouseListenner){
		ClickManager me = getMe ();
		if(me!=null){
			me.removeListenerNotStatic(mouseListenner);
		}
	}

	/// <summary>
	/// Removes the listener from the shared list and from every per-state list, because Start
	/// copied shared listeners into each.
	/// </summary>
	public void removeListenerNotStatic(MouseListenner mouseListenner){
		commonListeners.Remove(mouseListenner);
		foreach (KeyValuePair<int, List<MouseListenner>> v in listenersByStates.getStore()) {
			v.Value.Remove(mouseListenner);
		}
	}

	/// <summary>
	/// Searches the scene on every call; with no ClickManager present, add and remove do nothing.
	/// </summary>
	static ClickManager getMe(){
		return FindObjectOfType<ClickManager>();
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			isMouseDown = true;
			lastMousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//find if cursor is in any object
			List<MouseListenner> tempListeners = listenersByStates.getValues(GameState.instance.state);
			// If the current state has no listeners, the shared list is used instead.
			if (tempListeners.Count == 0) {
				tempListeners = commonListeners;
			}
			for (int i = 0; i < tempListeners.Count; i++) {
				// Only the first active listener that covers the point is taken, so a lower,
				// overlapped one gets nothing.
				if (tempListeners[i].gameObject.activeInHierarchy && tempListeners[i].isCoverPixel(lastMousePos)) {
					draggedMouseListener = tempListeners[i];
					tempListeners[i].OnMyMouseDown();
					break;
				}
			}
		}
		if (draggedMouseListener != null && isMouseDown && Input.GetMouseButtonUp (0)) {
			//mouse up event
			draggedMouseListener.OnMyMouseUp();
			isMouseDown = false;
			draggedMouseListener = null;
		}
		if (draggedMouseListener != null && isMouseDown) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Drag fires only when the world position has changed since the last down or drag.
			if (mousePos != lastMousePos) {
				lastMousePos = mousePos;
				//mouse drag event
				draggedMouseListener.OnMyMouseDrag();
			}
		}
	}
}
