/*
 * Draws a two-point LineRenderer segment from _vStartPos to _vEndPos. The points are set at start
 * and set again every frame, but only when _sTag is "rope".
 */
using UnityEngine;

public class LineRope : MonoBehaviour {
public Vector3 _vStartPos;
public Vector3 _vEndPos;
public string _sTag;
private LineRenderer lineRenderer;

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
    // Re-applying the points each frame lets changes to the public end points show on screen; any
    // other tag keeps the start positions.
    if(_sTag == "rope")
	{
	   lineRenderer.SetPosition(0, _vStartPos);
       lineRenderer.SetPosition(1, _vEndPos);
	}
 }	
}
