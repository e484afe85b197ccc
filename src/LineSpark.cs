/*
 * Draws a line between two points and makes it flicker by toggling the LineRenderer on and off.
 * After ten toggles it can only switch off, so it ends hidden.
 */
using UnityEngine;

public class LineSpark : MonoBehaviour {
public Vector3 _vStartPos;
public Vector3 _vEndPos;
private LineRenderer lineRenderer;
private int miCount;
private int miSpark;

	// Use this for initialization
	void Start () 
	{
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0, _vStartPos);
        lineRenderer.SetPosition(1, _vEndPos);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		miCount++;
		// miCount > 1 gives one toggle every second frame. miSpark counts toggles in both
		// directions but caps only the turn-on, so a line that starts enabled ends off after
		// eleven toggles.
		if(lineRenderer.enabled && miCount >1)
		{
		  miCount=0;
		  miSpark++;
		  lineRenderer.enabled=false;
		}
		else if(!lineRenderer.enabled && miCount >1 && miSpark <10)
		{
		  miCount=0;
		  miSpark++;
		  lineRenderer.enabled=true;
		}
 }	
}
