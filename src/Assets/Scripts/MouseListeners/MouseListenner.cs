/*
 * Base for clickable objects. It registers with ClickManager in Awake and unregisters in
 * OnDestroy. By default it forwards down, drag and up calls to every iMousable component on the
 * same GameObject, and subclasses supply the hit test and the outline drawing.
 */
using UnityEngine;

public abstract class MouseListenner : MonoBehaviour {
	[HeaderAttribute ("Collider params")]
	public int[] activeStates;
	public int orderInLayer;
	public interface Drawer {
		void drawLine(Vector3 pos1,Vector3 pos2,Color color);
	}

	void Awake(){
		registerMouseListenner ();
	}
	void OnDestroy(){
		unRegisterMouseListenner ();
	}
	protected virtual void registerMouseListenner(){
		ClickManager.addListener (this);
	}
	protected virtual void unRegisterMouseListenner(){
		ClickManager.removeListener (this);
	}

	public virtual void OnMyMouseDown() {
		iMousable[] comps = GetComponents<iMousable>();
		for(int i=0;i<comps.Length;i++){
			comps[i].publicMouseDown();
		}
	}
	public virtual void OnMyMouseDrag() {
		iMousable[] comps = GetComponents<iMousable>();
		for(int i=0;i<comps.Length;i++){
			comps[i].publicMouseDrag();
		}
	}

	public virtual void OnMyMouseUp() {
		print ("Mouse up");
		iMousable[] comps = GetComponents<iMousable>();
		for(int i=0;i<comps.Length;i++){
			comps[i].publicMouseUp();
		}
	}
	public abstract bool isCoverPixel(Vector3 position);
	public abstract void onGUIDraw(Drawer drawer);
	public abstract void onGUIAdjust ();

	public virtual void printIt(){}
}
