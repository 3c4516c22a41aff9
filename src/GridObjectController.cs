/*
 * Grid cells write whatever enters their trigger into the grandparent AIPlayer's detectionArray
 * slot numbered by the cell's name, and clear that slot on exit.
 */
using UnityEngine;

public class GridObjectController : MonoBehaviour 
{
	[SerializeField][ReadOnly] int index;				//	Only shows values in the inspector, cant modify
	void Awake()
	{
		// Skips seven characters; the remainder must parse as an integer, e.g. seven characters
		// then 12 gives slot 12.
		string objString = gameObject.name.Substring (7);
		index = int.Parse (objString);
	}
	
	void OnTriggerEnter(Collider other)
	{
		gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = other.gameObject;
	}
	void OnTriggerExit(Collider other)
	{
		gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = null;
	}
}
