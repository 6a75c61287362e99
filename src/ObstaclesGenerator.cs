/*
 * Spawns obstacles 500 units ahead of lane marker transforms on a shrinking interval, with more
 * variety as spawns accumulate. Start copies one of two lane-array sets into the working arrays by
 * GUIManager's SetHorse, so a mode must set that flag before this object first activates. Update
 * narrows timeStep, counts the timer down, and on each expiry rolls a category that picks a prefab
 * index range and a lane array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstaclesGenerator : MonoBehaviour {

	/// <summary>
	/// Working lane arrays used by Update; overwritten in Start from the Single or SingleTwo sets.
	/// </summary>
	public Transform[] singleLaneObstaclePos,doubleLaneObstaclePos,triLaneObstaclePos,fullPathObstaclePos;
	public Transform[] singleLaneObstaclePosSingle,doubleLaneObstaclePosSingle,triLaneObstaclePosSingle,fullPathObstaclePosSingle;
	public Transform[] singleLaneObstaclePosSingleTwo,doubleLaneObstaclePosSingleTwo,triLaneObstaclePosSingleTwo,fullPathObstaclePosSingleTwo;
	public float timeStep;
	float timer;
	public GameObject[] randomallobstacles;
	/// <summary>
	/// Spawns so far; widens the category roll.
	/// </summary>
	int count;
	void Start () {
		if (GUIManager.GuiInstance.SetHorse) {
			singleLaneObstaclePos = singleLaneObstaclePosSingleTwo;
			doubleLaneObstaclePos = doubleLaneObstaclePosSingleTwo;
			triLaneObstaclePos = triLaneObstaclePosSingleTwo;
			fullPathObstaclePos = fullPathObstaclePosSingleTwo;
		}else{
			singleLaneObstaclePos = singleLaneObstaclePosSingle;
			doubleLaneObstaclePos = doubleLaneObstaclePosSingle;
			triLaneObstaclePos = triLaneObstaclePosSingle;
			fullPathObstaclePos = fullPathObstaclePosSingle;
		}
		timer = timeStep;
	}

	/// <summary>
	/// Removes grass objects that enter this object's trigger.
	/// </summary>
	void OnTriggerEnter(Collider col){
		
			if (col.gameObject.tag == "Grass") {
				Destroy(col.gameObject);
			}
		
		}

	// Update is called once per frame
	void Update () {
				// From the 4 set by GUIManager, losing 1/50 per second, timeStep reaches 2 after
				// about 100 seconds and stops shrinking.
				if (timeStep >= 2) {
				timeStep -= Time.deltaTime/50;
				}
		if (timer < 0) {
			count++;
			// Restarting from the current timeStep makes gaps between spawns shorten with it.
			timer = timeStep;
			
			int ran = 0;

			// count 1 to 4 rolls 0 to 4, 5 to 9 adds roll 5, 10 to 14 adds 6, and from 15 rolls
			// run 0 to 9; int Random.Range excludes its upper bound.
			if(count >= 15){
				ran= Random.Range(0,10);
			} else if(count >= 10){
				ran = Random.Range(0,7);
			}else if(count >= 5){
				ran = Random.Range(0,6);
			} else {
			ran = Random.Range(0,5);
			}
			// Roll 0 or 1: one or two single-lane obstacles from prefab indices 0 to 6.
			if(ran <= 1){
				int id = Random.Range(0,2);
				if (id == 0) {
				GameObject obs = randomallobstacles[Random.Range (0, 7)];
				int s = Random.Range (0, singleLaneObstaclePos.Length);
				
				Instantiate (obs, new Vector3 (singleLaneObstaclePos [s].position.x, 0, singleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
				} else {
					GameObject obs = randomallobstacles[Random.Range (0, 7)];
					GameObject obs2 = randomallobstacles[Random.Range (0, 7)];
					int s = Random.Range (0, singleLaneObstaclePos.Length);
					int m;
					// Redraws until m differs from s so the pair lands in different lanes; this
					// needs at least two single-lane positions.
					do {
						m= Random.Range (0, singleLaneObstaclePos.Length);
					}while(s == m);
					Instantiate (obs, new Vector3 (singleLaneObstaclePos [s].position.x, 0, singleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
					Instantiate (obs2, new Vector3 (singleLaneObstaclePos [m].position.x, 0, singleLaneObstaclePos [m].position.z+500), obs.transform.rotation);
				}
			} else if(ran <= 3){
				// Roll 2 or 3: a double-lane obstacle, index 8 or 9.
				GameObject obs = randomallobstacles[Random.Range (8, 10)];
				int s = Random.Range (0, doubleLaneObstaclePos.Length);
				Instantiate (obs, new Vector3 (doubleLaneObstaclePos [s].position.x, 0, doubleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
			}else if(ran <= 4){
				// Roll 4: a tri-lane obstacle, always index 11.
				GameObject obs = randomallobstacles[Random.Range (11, 12)];
				int s = Random.Range (0, triLaneObstaclePos.Length);
				Instantiate (obs, new Vector3 (triLaneObstaclePos [s].position.x, 0, triLaneObstaclePos [s].position.z+500), obs.transform.rotation);
			} else if(ran <= 5){
				// Roll 5: a full-path obstacle, index 13 or 14.
				GameObject obs = randomallobstacles[Random.Range (13, 15)];
				int s = Random.Range (0, fullPathObstaclePos.Length);
				Instantiate (obs, new Vector3 (fullPathObstaclePos [s].position.x, 0, fullPathObstaclePos [s].position.z+500), obs.transform.rotation);
			}else if(ran <= 7){
				// Rolls 6 and 7: one obstacle from 21 to 23, or that plus one from 0 to 7 in
				// another lane.
				int id = Random.Range(0,2);
				if (id == 0) {
					GameObject obs = randomallobstacles[Random.Range (21, 24)];
					int s = Random.Range (0, singleLaneObstaclePos.Length);
					
					Instantiate (obs, new Vector3 (singleLaneObstaclePos [s].position.x, 0, singleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
				} else {
					GameObject obs = randomallobstacles[Random.Range (21, 24)];
					GameObject obs2 = randomallobstacles[Random.Range (0, 8)];
					int s = Random.Range (0, singleLaneObstaclePos.Length);
					int m;
					do {
						m= Random.Range (0, singleLaneObstaclePos.Length);
					}while(s == m);
					Instantiate (obs, new Vector3 (singleLaneObstaclePos [s].position.x, 0, singleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
					Instantiate (obs2, new Vector3 (singleLaneObstaclePos [m].position.x, 0, singleLaneObstaclePos [m].position.z+500), obs.transform.rotation);
				}
			}else if(ran <= 9){
				// Rolls 8 and 9, only from count 15: a double-lane obstacle from 16 to 19.
				GameObject obs = randomallobstacles[Random.Range (16, 20)];
				int s = Random.Range (0, doubleLaneObstaclePos.Length);
				Instantiate (obs, new Vector3 (doubleLaneObstaclePos [s].position.x, 0, doubleLaneObstaclePos [s].position.z+500), obs.transform.rotation);
			}
		} else {
			timer -= Time.deltaTime;
		}
	}
}
