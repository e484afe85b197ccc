/*
 * Requests a target frame rate of 60 frames per second from Unity once, when the component starts.
 */
using UnityEngine;

public class FpsScr : MonoBehaviour {
	
	#region Data Members
	public float _updateInterval = 1.0f;
	private double mdLastInterval;
	private int miFrames = 0;
	private float mfFps;
	#endregion
	
	#region Builtin-Methods
	
	void Start() 
	{
		Application.targetFrameRate = 60;
	}
	#endregion
}
