/*
 * Rebuilds a grid of icon instances under this object whenever the VarStore variable named varName
 * changes. There is one icon per int, and each int indexes prefabs.
 */
using UnityEngine;

public class CustomIconLayout : MonoBehaviour ,iWriter{
	public Transform[] prefabs = new Transform[0]; 
	public string varName = "lifeCount";
	public int colCount;
	public float xDistance;
	public float yDistance;

	void Start () {
		VarStore.registerListenner (varName,this);
	}

	void OnDestroy () {
		VarStore.unRegisterListenner (varName,this);
	}

	public void onVariableUpdate ()
	{
		int[] list = (int[])VarStore.getVar(varName);
		if (list == null) {
			return;
		}
		for (int i=0; i<transform.childCount; i++) {
			Destroy(transform.GetChild(i).gameObject);
		}
		for (int i=0; i<list.Length; i++) {
			// The column is i % colCount and the row is i / colCount, with rows going down. With
			// colCount 3, i = 4 lands at (x + xDistance, y - yDistance). colCount must be
			// non-zero.
			Vector2 pos = new Vector2(transform.position.x+xDistance*(i%colCount),transform.position.y-yDistance*(i/colCount));
			Transform tempIcon = (Transform)Instantiate(prefabs[list[i]],pos,Quaternion.identity);
			tempIcon.parent = transform;
		}
	}

}
