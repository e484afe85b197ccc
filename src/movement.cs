/*
 * Animates a GUITexture or GUIText element into place. Start sets visibility, adjusts vertical
 * position and size for the screen's aspect ratio and applies the start scale. After
 * _InitialStartDelay it calls beginEntryAnimation, which builds move, scale and colour actions on
 * a temporary helper GameObject. It wraps each in the chosen ease and runs them together, followed
 * by beginAnimationFinished. That method destroys the helper and passes this object to onCallBack.
 * With EaseNone, the end state is applied at once.
 */
using UnityEngine;

public class movement : MonoBehaviour {
	
	public delegate void callBack (GameObject obj);     
	/// <summary>
	/// Called with this gameObject when the entry animation ends, whether animated or immediate.
	/// </summary>
	public callBack onCallBack;    
	public Color  _textColor = new Color(1, 1, 1, 1);     
	public EaseType _easeType;
	float  mfCurrentResolution;
	
	public Vector3 _EndPos =  new Vector3(0, 0, 0);
	public Vector2 _StartScale = new Vector2(1, 1);
	public Vector2  _EndScale  =  new Vector2(1, 1);
	public bool _FadeOut = true;
	/// <summary>
	/// _FadeOut replaces both colours. For a GUIText, beginEntryAnimation replaces the end colour
	/// with _textColor.
	/// </summary>
	protected Color _StartColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	protected Color _EndColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);     
	public float _InitialStartDelay = 1.0f;     
	public float _duration = 1.0f;     
	public bool _VisibleOnStart = true;
	public bool _alignCenterAccordingToScreen = true;
	public bool _adjustSizeAccordingToScreen = true;
	public EaseActionType _actionType = EaseActionType.EaseNormal;     
	/// <summary>
	/// The reference width-to-height ratio. A 1080x1920 screen gives 0.5625, so mfResMultiplier
	/// becomes 0.75 / 0.5625 ≈ 1.333.
	/// </summary>
	float mfDefaultResolution = 0.75f;
	float mfResMultiplier = 1.0f;

	/// <summary>
	/// Holds the one live helper that carries the running actions; stopAllActions destroys it.
	/// </summary>
	GameObject mAnimObj;
	void Start(){		
		beginAnimationWithCallBack();
	}
	
	public void beginAnimationWithCallBack()
	{        	
		GUITexture gt = GetComponent<GUITexture>();
		if(gt != null)
		{   
			if(_VisibleOnStart)
			{
				gt.enabled=true;            
			}        
			else 
			{
				gt.enabled=false;            
			}       
		}
		
		GUIText gui = GetComponent<GUIText>();
		if(gui != null)
		{
			if(_VisibleOnStart)
			{
				gui.enabled=true;            
			} 
			else 
			{
				gui.enabled=false;            
			}                   
		}                  

		mfCurrentResolution = ((float)Screen.width)/((float)Screen.height);
		mfResMultiplier = mfDefaultResolution / mfCurrentResolution;
		if(_alignCenterAccordingToScreen)
		{
			Vector3 vPos = gameObject.transform.position;
			// Scales the vertical distance from screen centre 0.5. Example: y 0.8 with multiplier
			// 1.333 gives (0.3 / 1.333) + 0.5 = 0.725. _EndPos is adjusted the same way, so the
			// path stays consistent. These fields change in place, so each call of this method
			// applies the adjustment again.
			vPos.y -= 0.5f;
			vPos.y /= mfResMultiplier;            
			vPos.y += 0.5f;
			
			gameObject.transform.position = vPos;
			_EndPos.y -= 0.5f;
			_EndPos.y /= mfResMultiplier;
			_EndPos.y += 0.5f;
		}
		
		if(_adjustSizeAccordingToScreen)
		{
			// At multiplier 1.333, a height scale of 1 becomes 0.75.
			_StartScale.y /= mfResMultiplier;
			_EndScale.y /= mfResMultiplier;            
		}
		
		if(_FadeOut)
		{
			// Fade-out starts at alpha 1 and ends at alpha 0.
			_StartColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			_EndColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		}
		
		// Destroys any earlier helper, along with its actions, before a new one is created.
		stopAllActions(); 
		gameObject.transform.localScale = new Vector3(_StartScale.x, _StartScale.y, gameObject.transform.localScale.z);
		
		mAnimObj = new GameObject();
		mAnimObj.name = "BeginAnim Delay";
		
		CDelayTime delay = mAnimObj.AddComponent<CDelayTime>();
		delay.actionWithDuration(_InitialStartDelay);
		
		CCallFunc callFunc = mAnimObj.AddComponent<CCallFunc>();
		callFunc.actionWithCallBack(beginEntryAnimation);
		
		CSequence seq = mAnimObj.AddComponent<CSequence>();
		// Runs the delay first and then the callback, so beginEntryAnimation starts after
		// _InitialStartDelay seconds.
		seq.actionWithActions(delay,callFunc);
		seq.runAction();
	}
	
	public void beginEntryAnimation()
	{	
		// Destroys the delay helper that invoked this method. Unity defers Destroy to the end of
		// the frame.
		stopAllActions();
		GUITexture gt = GetComponent<GUITexture>();
		if(gt != null)
		{
			gt.enabled=true;           
			gt.color=_StartColor; 
		}
		
		GUIText text = GetComponent<GUIText>();
		if(text != null)
		{
			text.enabled=true;
			text.material.color=_StartColor;
			// For text, this overrides the fade-out end colour: with the default _textColor, the
			// text ends opaque white.
			_EndColor=_textColor;
		}
		
		if(_actionType != EaseActionType.EaseNone)
		{     
			mAnimObj = new GameObject();
			mAnimObj.name = "BeginAnimation " + gameObject.name;         
			
			CMoveTo moveTo = mAnimObj.AddComponent<CMoveTo>();
			moveTo.actionWith(gameObject, new Vector2(_EndPos.x, _EndPos.y), _duration);
			
			CAction easeMoveAction;         
			// EaseNormal and unknown types both get CEaseNone, which receives no _easeType; the
			// other eases do.
			switch(_actionType)
			{
			case EaseActionType.EaseNormal:
			{            
				CEaseNone easeNone = mAnimObj.AddComponent<CEaseNone>();
				easeNone.actionWithAction(moveTo);
				easeMoveAction = easeNone;
				break;
			}
			case EaseActionType.EaseCubic:
			{            
				CEaseCubic cubicAct = mAnimObj.AddComponent<CEaseCubic>();
				cubicAct.actionWithAction(moveTo, _easeType);         
				easeMoveAction = cubicAct;
				break;
			}            
			case EaseActionType.EaseExponential:
			{            
				CEaseExponential exponential = mAnimObj.AddComponent<CEaseExponential>();
				exponential.actionWithAction(moveTo, _easeType);         
				easeMoveAction = exponential;
				break;
			}            
			case EaseActionType.EaseElastic:
			{            
				CEaseElastic elastic = mAnimObj.AddComponent<CEaseElastic>();
				elastic.actionWithAction(moveTo, _easeType);         
				easeMoveAction = elastic;
				break;
			}
			default:
			{
				CEaseNone easeNone = mAnimObj.AddComponent<CEaseNone>();
				easeNone.actionWithAction(moveTo);
				easeMoveAction = easeNone;
				break;
			}
			}
			
			CScaleTo scaleTo = mAnimObj.AddComponent<CScaleTo>();
			scaleTo.actionWith(gameObject, new Vector2(_EndScale.x, _EndScale.y), _duration);
			CAction easeScaleAction;         
			switch(_actionType)
			{
			case EaseActionType.EaseNormal:
			{            
				CEaseNone easeNone = mAnimObj.AddComponent<CEaseNone>();
				easeNone.actionWithAction(scaleTo);
				easeScaleAction = easeNone;
				break;
			}
			case EaseActionType.EaseCubic:
			{            
				CEaseCubic cubicAct = mAnimObj.AddComponent<CEaseCubic>();
				cubicAct.actionWithAction(scaleTo, _easeType);         
				easeScaleAction = cubicAct;
				break;
			}            
			case EaseActionType.EaseExponential:
			{            
				CEaseExponential exponential = mAnimObj.AddComponent<CEaseExponential>();
				exponential.actionWithAction(scaleTo, _easeType);         
				easeScaleAction = exponential;
				break;
			}            
			case EaseActionType.EaseElastic:
			{            
				CEaseElastic elastic = mAnimObj.AddComponent<CEaseElastic>();
				elastic.actionWithAction(scaleTo, _easeType);         
				easeScaleAction = elastic;
				break;
			}
			default:
			{
				CEaseNone easeNone = mAnimObj.AddComponent<CEaseNone>();
				easeNone.actionWithAction(scaleTo);
				easeScaleAction = easeNone;
				break;
			}
			}
			
			CAction fadeAction;
			// A GUITexture takes priority. Otherwise the GUIText material is used, so the object
			// needs one of the two.
			if(GetComponent<GUITexture>()!=null)
			{
				CChangeColorGUITexture colorChange = mAnimObj.AddComponent<CChangeColorGUITexture>();
				colorChange.actionWith(GetComponent<GUITexture>(), _EndColor, _duration);		
				fadeAction= colorChange;
			}
			else
			{
				CChangeColorMat colorChange = mAnimObj.AddComponent<CChangeColorMat>();
				colorChange.actionWith(GetComponent<GUIText>().material, _EndColor, _duration);				
				fadeAction= colorChange;
			}
			
			CSpawnAction spawn = mAnimObj.AddComponent<CSpawnAction>();
			// Move, scale and colour run at the same time over _duration. The sequence then calls
			// beginAnimationFinished.
			spawn.actionWithActions(easeMoveAction, easeScaleAction, fadeAction);
			
			CCallFunc callFunc = mAnimObj.AddComponent<CCallFunc>();
			callFunc.actionWithCallBack(beginAnimationFinished);
			
			CSequence seq = mAnimObj.AddComponent<CSequence>();
			seq.actionWithActions(spawn, callFunc);
			
			seq.runAction();
		}
		else
		{              
			// This sets the full _EndPos, including z, whereas the move action above uses only x
			// and y.
			gameObject.transform.position = _EndPos;
			gameObject.transform.localScale = new Vector3(_EndScale.x, _EndScale.y, gameObject.transform.localScale.z);
			
			if(gt != null)
			{
				gt.color = _EndColor;            
			}           
			
			if(text != null)
			{
				text.material.color = _EndColor;           
			}       
			beginAnimationFinished();
		}
	}
	
	public void beginAnimationFinished()
	{       
		// The helper is destroyed before onCallBack runs, so the callback can start a new
		// animation without a stale helper.
		stopAllActions();          
		
		if(onCallBack != null)
			onCallBack(gameObject);
	}
	
	public  void stopAllActions()
	{         
		// A destroyed Unity object tests as false, and the field is also nulled, so calling this
		// again does nothing.
		if(mAnimObj)
		{
			Destroy(mAnimObj);
			mAnimObj = null;
		}           
	}
}
