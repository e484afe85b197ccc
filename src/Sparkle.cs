/*
 * Plays a sparkle once and then destroys it. In a first step the object grows from zero to a
 * random scale, turns half a circle and fades in; in a second step it turns the other half and
 * fades out. Both steps are built as actions on mAnimationObj, and a final callback removes that
 * holder and the sparkle.
 */
using UnityEngine;



public class Sparkle : MonoBehaviour
{
	GameObject mAnimationObj;
	
	public int _MaxScale = 5;
	public float _Duration = 2.0f;

	
	void Start ()
	{
		//Check that we are not running another animations
		if(mAnimationObj != null) {
			StopAllActions();
		}
		
		//set random rotation
		int lnStartRotation = Random.Range(0, 360);

		//set random scaling
		float lfRandomScale = Random.Range(_MaxScale/4f, _MaxScale);

		//Stop animatios and set defaults;
		gameObject.transform.localScale = new Vector3(0, 0, 1);
		gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,0);
		//Create Animations
		mAnimationObj = new GameObject ();
		mAnimationObj.name = "SparkleAnimation";

		CScaleTo scaleAction = mAnimationObj.AddComponent <CScaleTo>();
		// Each step lasts _Duration / 4: with 2 seconds, each step takes 0.5 and the sparkle is
		// gone after 1 second.
		scaleAction.actionWith(gameObject, new Vector2(lfRandomScale, lfRandomScale), _Duration/4);
		
		CRotateFromTo rotateAction = mAnimationObj.AddComponent <CRotateFromTo>();
		// Y stays at 180 while z turns 180 degrees from the random start here, then 180 more
		// below.
		rotateAction.actionWith(gameObject, new Vector3(0, 180, lnStartRotation), new Vector3(0, 180, lnStartRotation+180), _Duration/4);
		
		CChangeColorMat fadeAction = mAnimationObj.AddComponent <CChangeColorMat>();
		fadeAction.actionWith(gameObject.GetComponent<Renderer>().material, new Color(1,1,1,1), _Duration/4);
		
		
		CSpawnAction spawnAction = mAnimationObj.AddComponent <CSpawnAction>();
		spawnAction.actionWithActions(scaleAction, rotateAction, fadeAction);
		
		
		CRotateFromTo rotateToAction = mAnimationObj.AddComponent <CRotateFromTo>();
		rotateToAction.actionWith(gameObject, new Vector3(0, 180, lnStartRotation+180), new Vector3(0, 180, lnStartRotation+360), _Duration/4);
		
		CChangeColorMat fadeToAction = mAnimationObj.AddComponent <CChangeColorMat>();
		fadeToAction.actionWith(gameObject.GetComponent<Renderer>().material, new Color(1,1,1,0), _Duration/4);
		
		CSpawnAction spawnToAction = mAnimationObj.AddComponent <CSpawnAction>();
		spawnToAction.actionWithActions(rotateToAction, fadeToAction);
		

		CCallFunc callFun = mAnimationObj.AddComponent <CCallFunc>();
		callFun.actionWithCallBack(onAnimationCompleted);
		
		CSequence sequenceAction = mAnimationObj.AddComponent <CSequence>();
		sequenceAction.actionWithActions(spawnAction, spawnToAction, callFun);
		sequenceAction.runAction();
	}

	void StopAllActions()
	{
		if(mAnimationObj != null) {
			Destroy (mAnimationObj);
			mAnimationObj = null;
		}
	}
	void onAnimationCompleted()
	{
		StopAllActions();
		Destroy (gameObject);
	}
}
