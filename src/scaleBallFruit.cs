/*
 * Scales the object uniformly once at start by the screen aspect ratio divided by 1.3363. A 16:9
 * screen (1.778) gives about 1.33 times its authored scale.
 */
using UnityEngine;

public class scaleBallFruit : MonoBehaviour {
	
float mfWidth;	

	// Use this for initialization
	void Start () {
	
	 mfWidth = (((float)Screen.width / (float)Screen.height)/(1.3363f)); 
	 gameObject.transform.localScale = (new Vector3(gameObject.transform.localScale.x * mfWidth,
                                                                    gameObject.transform.localScale.y * mfWidth,
                                                                    gameObject.transform.localScale.z * mfWidth));
	 
	}
}
