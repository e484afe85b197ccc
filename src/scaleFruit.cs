/*
 * Multiplies all three axes of the object's scale at start by aspect ratio over 1.3363. A 4:3
 * screen (1.333) gives about 0.998, nearly unchanged.
 */
using UnityEngine;

public class scaleFruit : MonoBehaviour {
	
float mfWidth;	

	// Use this for initialization
	void Start () {
	
	 mfWidth = (((float)Screen.width / (float)Screen.height)/(1.3363f)); 
	 gameObject.transform.localScale = (new Vector3(gameObject.transform.localScale.x * mfWidth,
                                                                    gameObject.transform.localScale.y * mfWidth,
                                                                    gameObject.transform.localScale.z * mfWidth));
	 
	}
}
