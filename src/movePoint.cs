/*
 * Widens the object by aspect ratio / 1.3363, then lifts it 0.75 units over one second while
 * fading its material.
 */
using UnityEngine;

public class movePoint : MonoBehaviour
{
	float mfMimnimum;
	float mfMaximum;
	float mfVar=0;
	float mfWidth;
	
	void Start ()
	{
		mfWidth = (float)Screen.width / (float)Screen.height / 1.3363f;
		
		transform.localScale = new Vector3 (transform.localScale.x * mfWidth, transform.localScale.y, transform.localScale.z);
		mfMimnimum = transform.position.y;
		mfMaximum = transform.position.y + 0.75f;
	}
	
	void Update ()
	{
		mfVar += Time.deltaTime;
		transform.position = new Vector3 (transform.position.x, Mathf.Lerp (mfMimnimum, mfMaximum, mfVar), transform.position.z);
		
		
		Color color = GetComponent<Renderer> ().material.color;
		// Alpha drops by 0.02 per frame, not per second: from 1 it reaches 0 after 50 frames.
		color.a = color.a - 0.02f;
		GetComponent<Renderer> ().material.color = color;
		

	}
}
