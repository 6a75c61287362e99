/*
 * Requests one new track segment, placed at end, the first time a Player-tagged collider enters
 * this segment.
 */
using UnityEngine;

public class Segment : MonoBehaviour {
    public GameObject end;
    bool onTrgr;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log(gameObject.name);
        if(coll.gameObject.tag == "Player" && !onTrgr)
        {
            onTrgr = true ;
            
            SegmentGeneratorScript.Instance.DrawSegment();
        }
    }
	
	
}
