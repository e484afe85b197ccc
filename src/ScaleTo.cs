/*
 * Tweens an object's x and y local scale to _end over _time seconds once beginScale is called,
 * keeping its z scale. Update drives one step per frame. At the end it starts the FriutManager's
 * onScaleComplete coroutine on this component.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {
public float _time = 1.0f;
public GameObject _clientObject;
public Vector2 _end;
public FriutManager _manager;
private Vector2 mvStart;		
private float mfCompletion = 0.0f;
private float mfRate = 0.0f;
private bool mbBegin = false;

	void Start () {
		if (_clientObject == null)
        {
           _clientObject = gameObject;
        }
		// The start scale is read from this component's own object, even when _clientObject refers
		// to another object.
		mvStart = new Vector2(gameObject.transform.localScale.x , gameObject.transform.localScale.y);
		 mfRate = 1.0f / _time;
	}
	
	void Update () {
	 if(mbBegin)
	 {
	   ScaleObject();
	 }	
	}
	
	public void beginScale()
	{
		 if (_clientObject == null)
	        {
	           _clientObject = gameObject;
	        }
		mvStart = new Vector2(gameObject.transform.localScale.x , gameObject.transform.localScale.y);
		 mfRate = 1.0f / _time;
		 mbBegin = true;
	}
	
	private void ScaleObject()
	{     
            // Completion rises by deltaTime/_time per frame; with _time 1 and 60 fps it rises
            // about 0.0167 a frame and finishes after roughly 60 frames.
            mfCompletion += Time.deltaTime * mfRate;       
            Vector2 newScale = Vector2.Lerp(mvStart, _end, mfCompletion);
            Vector3 newLocalScale = new Vector3(newScale.x,newScale.y,_clientObject.transform.localScale.z);
	if(mvStart!=_end)
              _clientObject.transform.localScale = newLocalScale;
            
            // Lerp clamps t to 1, so the last frame writes exactly _end. The counters reset so
            // beginScale can run again.
            if (mfCompletion >= 1.0f)
            {  	    
			              Vector2 endScale = Vector2.Lerp(mvStart, _end, mfCompletion);
			              Vector3 endLocalScale = new Vector3(endScale.x,endScale.y,_clientObject.transform.localScale.z);
			               _clientObject.transform.localScale = endLocalScale;
			               mbBegin=false;
			               mfCompletion=0;
			               mfRate=0;  
			                // The coroutine runs on this MonoBehaviour, so disabling or destroying
			                // this object stops it.
			                StartCoroutine(_manager.onScaleComplete());
            }
	}
}
