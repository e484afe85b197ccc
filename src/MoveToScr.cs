/*
 * Slides an object in x and y from where it stands to _end over _time seconds, keeping its z.
 * Nothing moves until beginMove is called, and Update then steps the move once per frame. When the
 * move is done, the component tells the FriutManager. If this object is named "chainHook.png", the
 * object that PowerUpGeneration names that way, it calls hookDownTheHooney. Otherwise it calls
 * moveBallFruit with the final position.
 */
using UnityEngine;

public class MoveToScr : MonoBehaviour {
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
		 // _time must be above zero; with 0 the rate is infinite and the move finishes on its
		 // first frame.
		 mfRate = 1.0f / _time;
	}
	
	void Update () {
	 if(mbBegin)
	 {
	   MoveObject();
	 }	
	}
	
	/// <summary>
	/// The start is read again from the current position, so each move begins where the object is
	/// now.
	/// </summary>
	public void beginMove()
	{
		 if (_clientObject == null)
	        {
	           _clientObject = gameObject;
	        }
		mvStart = new Vector2(_clientObject.transform.position.x , _clientObject.transform.position.y);
		 mfRate = 1.0f / _time;
		 mbBegin = true;
	}
	
	private void MoveObject()
	{     
	            // mfRate is 1/_time, so with _time 0.5 and a 0.02 s frame the completion grows by
	            // 0.04 per frame and reaches 1 after 25 frames.
	            mfCompletion += Time.deltaTime * mfRate;       
	            Vector2 newPos  = Vector2.Lerp(mvStart, _end, mfCompletion);
	            Vector3 newPosition = new Vector3(newPos.x,newPos.y,_clientObject.transform.position.z);
	
	if(mvStart!=_end)
	      _clientObject.transform.position = newPosition;
	     
	            // Vector2.Lerp clamps t to 1, so an overshoot still lands exactly on _end.
	            // Resetting the state lets beginMove start a fresh move.
	            if (mfCompletion >= 1.0f)
	            {  	    
		              Vector2 endPos  = Vector2.Lerp(mvStart, _end, mfCompletion);
		              Vector3 endPosition = new Vector3(endPos.x,endPos.y,_clientObject.transform.position.z);
		              _clientObject.transform.position = endPosition;
		              mbBegin=false;
		              mfCompletion=0;
		              mfRate=0;   
		              if(gameObject.name =="chainHook.png")
		              {
		              _manager.hookDownTheHooney();
		              }else{
		              _manager.moveBallFruit(endPosition);
		              }   	            
	           }
	}
}
