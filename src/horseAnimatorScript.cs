using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class horseAnimatorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
