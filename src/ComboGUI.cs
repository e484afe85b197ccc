/*
 * Plays a one-shot entry animation for an object with a GUITexture or GUIText. It sets the start
 * color, then either builds move, scale and fade actions on a separate holder GameObject, eased as
 * _actionType selects, or jumps straight to the end state. In both cases beginAnimationFinished
 * runs last and destroys the object. beginAnimationWithCallBack first rescales the end position
 * and scales for the screen's aspect ratio. It then calls beginEntryAnimation and adds to mAnimObj
 * a delay of _InitialStartDelay followed by another call to it. Only one holder is tracked in
 * mAnimObj, and stopAllActions removes it before a new one is made.
 */
using UnityEngine;

public class ComboGUI : MonoBehaviour
{
	private GameObject mAnimObj;
	public Vector3 _EndPos = new Vector3(0,0,0);
	public Vector2 _StartScale = new Vector2(1,1);
	public Vector2 _EndScale = new Vector2(1,1);
	public bool _FadeOut = true;
	protected Color _StartColor = new Color(0.5f,0.5f,0.5f, 0.5f);
	protected Color _EndColor = new Color(0.5f,0.5f,0.5f, 0.5f);
	public float _InitialStartDelay = 1f;
	public EaseType _easeType;
	public float _duration = 1.0f;
	public bool _VisibleOnStart = true;
	public bool _alignCenterAccordingToScreen = true;
	public bool _maintainBaseSize = true;
	private float mfCurrentResolution;
	/// <summary>
	/// Reference aspect ratio of 4:3; widths are scaled by this value divided by the current aspect
	/// ratio.
	/// </summary>
	private float mfDefaultResolution = 1.3333334f;
	private float mfResMultiplier = 1f;
	public EaseActionType _actionType = EaseActionType.EaseNormal;
	
	void Start()
	{
		beginEntryAnimation();
	}
	
	public void beginAnimationWithCallBack()
	{
		//Calculate resolution multiplier
		mfCurrentResolution = (float)Screen.width / (float)Screen.height;
		// On a 16:9 screen the multiplier is 1.3333 / 1.7778 = 0.75, so x values shrink on wider
		// screens and grow on narrower ones.
		mfResMultiplier = mfDefaultResolution / mfCurrentResolution;
		if(_alignCenterAccordingToScreen) {
			// Scales x around the screen center 0.5 instead of around 0: with multiplier 0.75, an
			// end x of 0.9 becomes (0.9 - 0.5) * 0.75 + 0.5 = 0.8.
			_EndPos.x -= 0.5f;
			_EndPos.x *= mfResMultiplier;
			_EndPos.x += 0.5f;
		}
		else {
			_EndPos.x *= mfResMultiplier;
		}
		// These adjustments change the public fields in place, so a second call applies the
		// multiplier again.
		if(_maintainBaseSize) {
			_StartScale.x *= mfResMultiplier;
			_EndScale.x *= mfResMultiplier;
		}

		// Any running animation is stopped first.
		stopAllActions();
		if(_FadeOut) {
			_StartColor = new Color(0.5f,0.5f,0.5f, 1f);
			_EndColor = new Color(0f,0f,0f, 0f);
		}
		
		GUITexture ltex = GetComponent<GUITexture>();
		if(ltex != null) {
			if(_VisibleOnStart)
				ltex.enabled = true;
			else
				ltex.enabled = false;
		}

		GUIText ltext = GetComponent<GUIText>();
		if(ltext != null) {
			if(_VisibleOnStart)
				ltext.enabled = true;
			else
				ltext.enabled = false;
		}
		

		// Only x and y come from _StartScale; z keeps its current value.
		gameObject.transform.localScale = new Vector3(_StartScale.x, _StartScale.y, gameObject.transform.localScale.z);
		
		mAnimObj = new GameObject();
		mAnimObj.name = "BeginAnim Delay";
		
		beginEntryAnimation();

		CDelayTime delayAction = mAnimObj.AddComponent<CDelayTime>();
		delayAction.actionWithDuration(_InitialStartDelay);
		
		CCallFunc callFun = mAnimObj.AddComponent<CCallFunc>();
		callFun.actionWithCallBack(beginEntryAnimation);
		
		CSequence sequenceAction = mAnimObj.AddComponent<CSequence>();
		sequenceAction.actionWithActions(delayAction, callFun);
		sequenceAction.runAction();
	}
	
	public void beginEntryAnimation()
	{
		// With _FadeOut the fade goes from opaque mid grey to fully transparent; otherwise both
		// colors stay the half-transparent defaults, so there is no visible fade.
		if(_FadeOut) {
			_StartColor = new Color(0.5f,0.5f,0.5f, 1f);
			_EndColor = new Color(0.5f,0.5f,0.5f, 0f);
		}
		
		stopAllActions();
		
		GUITexture ltex = GetComponent<GUITexture>();
		if(ltex != null) {
			ltex.enabled = true;
			ltex.color = _StartColor;
		}

		GUIText ltext = GetComponent<GUIText>();
		if(ltext != null) {
			ltext.enabled = true;
			ltext.material.color = _StartColor;
		}
		
		if(_actionType != EaseActionType.EaseNone) {
			
			mAnimObj = new GameObject();
			mAnimObj.name = "BeginAnimation " + gameObject.name;
			
			CMoveTo moveAction = mAnimObj.AddComponent<CMoveTo>();
			moveAction.actionWith(gameObject, _EndPos, _duration);
			
			CAction easeMoveAction;
			// The same _actionType choice wraps the move here and the scale below; EaseNormal and
			// any unlisted value use CEaseNone without _easeType.
			switch(_actionType)
			{
			case EaseActionType.EaseNormal:
				easeMoveAction = mAnimObj.AddComponent<CEaseNone>();
				(easeMoveAction as CEaseNone).actionWithAction(moveAction);
				break;
			case EaseActionType.EaseCubic:
				easeMoveAction = mAnimObj.AddComponent<CEaseCubic>();
				(easeMoveAction as CEaseCubic).actionWithAction(moveAction, _easeType);
				break;
			case EaseActionType.EaseExponential:
				easeMoveAction = mAnimObj.AddComponent<CEaseExponential>();
				(easeMoveAction as CEaseExponential).actionWithAction(moveAction, _easeType);
				break;
			case EaseActionType.EaseElastic:
				easeMoveAction = mAnimObj.AddComponent<CEaseElastic>();
				(easeMoveAction as CEaseElastic).actionWithAction(moveAction, _easeType);
				break;
			default:
				easeMoveAction = mAnimObj.AddComponent<CEaseNone>();
				(easeMoveAction as CEaseNone).actionWithAction(moveAction);
				break;
			}
			
			
			CScaleTo scaleAction = mAnimObj.AddComponent<CScaleTo>();
			scaleAction.actionWith(this.gameObject, new Vector2(_EndScale.x, _EndScale.y), _duration);
			
			CAction easeScaleAction;
			switch(_actionType)
			{
			case EaseActionType.EaseNormal:
				easeScaleAction = mAnimObj.AddComponent<CEaseNone>();
				(easeScaleAction as CEaseNone).actionWithAction(scaleAction);
				break;
			case EaseActionType.EaseCubic:
				easeScaleAction = mAnimObj.AddComponent<CEaseCubic>();
				(easeScaleAction as CEaseCubic).actionWithAction(scaleAction, _easeType);
				break;
			case EaseActionType.EaseExponential:
				easeScaleAction = mAnimObj.AddComponent<CEaseExponential>();
				(easeScaleAction as CEaseExponential).actionWithAction(scaleAction, _easeType);
				break;
			case EaseActionType.EaseElastic:
				easeScaleAction = mAnimObj.AddComponent<CEaseElastic>();
				(easeScaleAction as CEaseElastic).actionWithAction(scaleAction, _easeType);
				break;
			default:
				easeScaleAction = mAnimObj.AddComponent<CEaseNone>();
				(easeScaleAction as CEaseNone).actionWithAction(scaleAction);
				break;
			}
			
			CAction fadeInAction;
			// The fade targets the GUITexture color when there is one, and otherwise the GUIText
			// material, so the object needs one of the two.
			if(GetComponent<GUITexture>() != null) {
				CChangeColorGUITexture fadeAction = mAnimObj.AddComponent<CChangeColorGUITexture>();
				fadeAction.actionWith(GetComponent<GUITexture>(), _EndColor, _duration);
				fadeInAction = fadeAction;	
			}
			else {
				CChangeColorMat fadeAction = mAnimObj.AddComponent<CChangeColorMat>();
				fadeAction.actionWith(GetComponent<GUIText>().material, _EndColor, _duration);
				fadeInAction = fadeAction;	
			}
			
			// Move, scale and fade are grouped as one spawn step, and the sequence runs
			// beginAnimationFinished after it.
			CSpawnAction spawnAction = mAnimObj.AddComponent<CSpawnAction>();
			spawnAction.actionWithActions(easeMoveAction, easeScaleAction, fadeInAction);
			
			CCallFunc callFun = mAnimObj.AddComponent<CCallFunc>();
			callFun.actionWithCallBack(beginAnimationFinished);
			
			CSequence sequenceAction = mAnimObj.AddComponent<CSequence>();
			sequenceAction.actionWithActions(spawnAction, callFun);
			sequenceAction.runAction();
		}
		else {
			// With EaseNone the end state is applied within this same call, using the components
			// found above.
			gameObject.transform.position = _EndPos;
			gameObject.transform.localScale = new Vector3(this._EndScale.x,this._EndScale.y,gameObject.transform.localScale.z);
			
			if(ltex != null) {
				ltex.color = _EndColor;	
			}

			if(ltext != null) {
				ltext.material.color = _EndColor;	
			}

			beginAnimationFinished();
		}
	}
	
	
	
	/// <summary>
	/// Destroys the holder first, then this GameObject, so the text or texture disappears once the
	/// animation ends.
	/// </summary>
	public void beginAnimationFinished()
	{
		stopAllActions();
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Destroying the holder ends its actions; with no holder nothing happens.
	/// </summary>
	public void stopAllActions()
	{
		if(mAnimObj != null) {
			Destroy(mAnimObj);
			mAnimObj = null;
		}
	}
}
