/*
 * When this object collides with one named "downWall", it sets both its own tag and its parent's
 * tag to "0".
 */
using UnityEngine;

public class setTag : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () 
	{
	}

void OnCollisionEnter(Collision other) 
{
	if(other.gameObject.name == "downWall"){
		
		gameObject.transform.parent.gameObject.tag="0";
		gameObject.tag="0";
	}
}
}
