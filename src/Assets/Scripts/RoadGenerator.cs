/*
 * Builds an endless road by instantiating prefabs from Resources/Roads and chaining them by order
 * id. Each piece is placed at the previous piece's "out" child. Prefab indices come in groups
 * parsed from idArrays, and the pool of groups grows as level counters run down. carCollided
 * receives the order tag of a touched piece. It appends a piece near the end of the road, and
 * touching a resetBlockType piece destroys older pieces. Fuel is enabled on pieces at growing
 * gaps; reset clears the state before generateRoads runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadGenerator : MonoBehaviour {

	public string tutorialRoad;
	public string[] roadPrefabs;

	public string[] idArrays;

	//dict with index of road and id of prefab
	Dictionary<int, int> roadsIds = new Dictionary<int, int>();
	//dict with index of road and transform of prefab
	Dictionary<int, Transform> roadsTransform = new Dictionary<int, Transform>();

	//helper variable to order of generated roads
	int lastRoadOrderId = -1;

	int oilEnable = 0;

	//if car collid with road, who prefab id equal this id, previos road will be removed
	public int resetBlockType = 2;
	int currentRoadGroupCount = 0;

	int nextOilfrenquency = 1;

	/// <summary>
	/// Only entries at multiples of 3 are read, because currentRoadGroupCount moves in steps of 3.
	/// Each read entry counts down once per new group before the level advances.
	/// </summary>
	static readonly int [] startRoadGroupCountLevel = new int[]{3,3,3, 3,3,3, 3,3,3, 3,3,3,
											3,3,3, 3,3,
											3,3,3, 3, 1000000};
	/// <summary>
	/// Cloned so that decrements never touch the static template, which reset copies again.
	/// </summary>
	int [] roadGroupCountLevel = (int []) startRoadGroupCountLevel.Clone ();

	/// <summary>
	/// Base size of the idArrays pool for random draws; currentRoadGroupCount is added to it for
	/// each draw.
	/// </summary>
	int startRoadGroup = 8;

	/// <summary>
	/// Gaps between fuel pieces, in pieces: entry 0 seeds the first gap, later gaps follow the
	/// array, and the gap stays at 9 once the array is used up. Trace: gap 2 puts fuel on piece 1,
	/// then gap 3 gives piece 4, gap 4 gives piece 8 and gap 5 gives piece 13.
	/// </summary>
	int [] oilFrequency = new int[]{2,3,4,5,6,7,8,9};
	public int firstRoadId = 1;

	Transform loadRoadPrefab (string prefabName){
		print ("try to load: " + prefabName);
		GameObject road = Instantiate (Resources.Load ("Roads/"+prefabName, typeof(GameObject))) as GameObject;
		return road.transform;
	}

	public void generateRoads(){
		oilEnable = oilFrequency[0];
		addRoad(transform);
		// Together with the first piece this makes 11 pieces, order ids 0 to 10.
		for (int i = 0; i < 10; i++) {
			// Every prefab needs an "out" child, because the next piece copies its position and
			// rotation.
			addRoad(roadsTransform[lastRoadOrderId].FindChild("out"));
		}
	}

	public void generateTutorialRoad(){
		Transform road = loadRoadPrefab (tutorialRoad);
		road.parent = transform;
		road.position = transform.position;
		road.rotation = transform.rotation;
	}

	void addRoad(Transform point){
		lastRoadOrderId++;
		oilEnable--;

		// Only the first id of a group is missing here; addRandomId fills the whole group, and the
		// following pieces reuse those ids.
		if(!roadsIds.ContainsKey(lastRoadOrderId)){
			addRandomId (lastRoadOrderId);
		}
		//get id of road prefab
		int prefabId = roadsIds [lastRoadOrderId];
		
		//load prefabs
		Transform road = loadRoadPrefab (roadPrefabs [prefabId]);
		
		//set position and rotation
		road.transform.parent = transform;
		road.transform.position = point.position;
		road.transform.rotation = point.rotation;

		// This tag is what the wheel collision passes back to carCollided.
		road.FindChild ("road").GetComponent<Tagable>().objectTag = lastRoadOrderId;

		Transform fuel = road.FindChild ("fuel");
		if(oilEnable == 0){
			fuel.gameObject.SetActive(true);
			oilEnable=oilFrequency[nextOilfrenquency];
			if (nextOilfrenquency < oilFrequency.Length - 1) {
				nextOilfrenquency ++;
			}
		}

		roadsTransform.Add(lastRoadOrderId, road);

	}


	void addRandomId(int startId){
		// Order id 0 always uses firstRoadId and leaves the level counters unchanged.
		if (startId == 0) {
			roadsIds.Add (0, firstRoadId);
			return;
		}

		//reduce count of road group
		roadGroupCountLevel [currentRoadGroupCount]--;
		
		// up difficult level
		if(roadGroupCountLevel[currentRoadGroupCount] == 0 && currentRoadGroupCount < idArrays.Length - 1){
			// Trace with entry 3 at level 0: the first two groups draw from the base pool of 8. On
			// the third group the counter reaches 0, so that draw already uses 8 + 3 = 11.
			currentRoadGroupCount += 3;
		}

		//get random id
		int randId = MathUtils.randomRange (0, startRoadGroup + currentRoadGroupCount);
		
		// Each entry is a comma-separated list of prefab indices, for example "2, 0, 1". At
		// startId 5 this maps pieces 5, 6 and 7 to prefabs 2, 0 and 1; int.Parse throws on any
		// part that is not a number.
		string ids = idArrays [randId];
		
		string[] idsParts = ids.Split(new string[]{","},System.StringSplitOptions.None);
		
		for (int i = 0; i < idsParts.Length; i++) {
			roadsIds.Add(i + startId, int.Parse(idsParts[i].Trim()));
		}
	}

	public void carCollided(int collidedRoadOrderId){
		if (collidedRoadOrderId < 0) {
			return;
		}
		// Reaching either of the last two pieces appends one more. Example: with lastRoadOrderId
		// 10, touching piece 9 or 10 adds piece 11.
		if(collidedRoadOrderId >= lastRoadOrderId - 1){
			addRoad(roadsTransform[lastRoadOrderId].FindChild("out"));
		}

		int currentRoadId = roadsIds [collidedRoadOrderId];
		// Cleanup starts two below the touched piece and stops at the first id already removed.
		// Example: touching piece 12 keeps 11 and 12 and destroys 10, 9 and so on.
		if(resetBlockType == currentRoadId){
			for(int i = collidedRoadOrderId - 2; i >=0; i--){
				if(roadsTransform.ContainsKey(i)){
					Destroy(roadsTransform[i].gameObject);
					roadsTransform.Remove(i);

					if(roadsIds.ContainsKey(i)){
						roadsIds.Remove(i);
					}
				}else{
					break;
				}
			}
		}
	}

	public void reset(){
		roadsIds = new Dictionary<int, int>();
		roadsTransform = new Dictionary<int, Transform>();
		lastRoadOrderId = -1;
		currentRoadGroupCount = 0;
		nextOilfrenquency = 1;
		roadGroupCountLevel = (int []) startRoadGroupCountLevel.Clone ();
		// Destroy only takes effect at the end of the frame, so childCount and the indices stay
		// valid during the loop. oilEnable is seeded again in generateRoads.
		for (int i = 0; i < transform.childCount; i++) {
			Destroy(transform.GetChild(i).gameObject);
		}
	}
}
