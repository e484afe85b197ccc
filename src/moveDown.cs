/*
 * Moves an object in x and y from its current position to _end over _time seconds after beginMove,
 * keeping its z. Update runs one step per frame. Unlike MoveToScr, it notifies no manager when the
 * move ends.
 */
using UnityEngine;

public class moveDown : MonoBehaviour {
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
		mvStart = new Vector2(_clientObject.transform.position.x , _clientObject.transform.position.y);
		 mfRate = 1.0f / _time;
	}
	
	void Update () {
	 if(mbBegin)
	 {
	   MoveObject();
	 }	
	}
	
	public void beginMove()
	{
		 if (_clientObject == null)
        {
           _clientObject = gameObject;
        }
		mvStart = new Vector2(_clientObject.transform.position.x , _clientObject.transform.position.y);
		 mfRate = 1.0f / _time;
		 // Resetting completion here restarts the tween from zero even if beginMove is called
		 // during a move.
		 mfCompletion = 0;
		 mbBegin = true;
	}
	
	private void MoveObject()
	{     
            // mfRate is 1/_time; with _time 2 and 0.05 s frames, completion grows 0.025 a frame
            // and finishes after 40 frames.
            mfCompletion += Time.deltaTime * mfRate;       
            Vector2 newPos  = Vector2.Lerp(mvStart, _end, mfCompletion);
            Vector3 newPosition = new Vector3(newPos.x,newPos.y,_clientObject.transform.position.z);
	
			// When start equals end, the per-frame write is skipped, but the final step still sets
			// the position.
			if(mvStart!=_end){
				_clientObject.transform.position = newPosition;
			} 
            // Lerp clamps t at 1, so the last write lands exactly on _end. The state is cleared
            // for the next beginMove.
            if (mfCompletion >= 1.0f)
            {  	    
		              Vector2 endPos  = Vector2.Lerp(mvStart, _end, mfCompletion);
		              Vector3 endPosition = new Vector3(endPos.x,endPos.y,_clientObject.transform.position.z);
		              _clientObject.transform.position = endPosition;
		              mbBegin=false;
		              mfCompletion=0;
		              mfRate=0;               
         }
	}
}
