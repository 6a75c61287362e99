/*
 * Extends the track by chaining random segment prefabs; segments reach it through the static
 * Instance set in Awake.
 */
using UnityEngine;
using System;

public class SegmentGeneratorScript : MonoBehaviour 
{
    private static SegmentGeneratorScript instance;


    public static SegmentGeneratorScript Instance
    {
        get
        {
            return instance;
        }

    }

    public GameObject[] segmentArray;
    public GameObject leafGameObject;
    
    void Awake()
    {
        instance = this; 
    }

    void Start()
    {
    }


    public void DrawSegment() 
    {

        // Range's int upper bound is exclusive, so any prefab can be picked; the new one sits at
        // the newest segment's end and becomes the newest. Needs a non-empty array and an assigned
        // starting segment.
        leafGameObject = Instantiate(segmentArray[UnityEngine.Random.Range(0, segmentArray.Length)], leafGameObject.gameObject.GetComponent<Segment>().end.transform.position, Quaternion.identity);
       
    }
   


    // Update is called once per frame
    public void Update()
    {
    }

   

	
}
