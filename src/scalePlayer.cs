/*
 * Scales the object uniformly at start by aspect ratio over 0.66. A 16:9 screen gives about 2.69
 * times its authored scale.
 */
using UnityEngine;

public class scalePlayer : MonoBehaviour {
	
float mfWidth;

	void Start () {
	 
	 mfWidth = (((float)Screen.width / (float)Screen.height)/(0.6600f)); 
	 transform.localScale =(new Vector3(transform.localScale.x * mfWidth,
	 									transform.localScale.y * mfWidth,
	 									transform.localScale.z * mfWidth));
	}
}
