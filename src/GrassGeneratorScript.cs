/*
 * Spawns grass far ahead of the active horse at a fixed interval. Start picks Horse2 in two-horse
 * mode and Horse1 otherwise; Update counts down and on each expiry places a grass prefab at a
 * random lane's x, height 2, 1000 units past the horse.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrassGeneratorScript : MonoBehaviour {
	
	public Transform[] grassPosition;
	public GameObject[] grass;
	public GameObject player;
	public GameObject Horse1;
	public GameObject Horse2;
	
	public float timeStep;
	float timer;
	
	// Use this for initialization
	void Start () {
		if (GUIManager.GuiInstance.SetHorse) {
			player = Horse2;
		} else {
			player = Horse1;
		}
		
		timer = timeStep;
	}
	
	// Update is called once per frame
	void Update () {
		if (timer < 0) {
			timer = timeStep;
			GameObject c = grass [Random.Range (0, 1)];
			int s = Random.Range (0, grassPosition.Length);
			Instantiate (c, new Vector3 (grassPosition [s].position.x, 2, player.transform.position.z + 1000), transform.rotation);
		} else {
			timer -= Time.deltaTime;
		}
		
	}
	}
