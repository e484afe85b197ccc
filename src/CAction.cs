using UnityEngine;

public enum EaseType
{
	EaseIn,
	EaseOut,
	EaseInOut
}

public enum EaseActionType
{
	EaseNone,
	EaseNormal,
	EaseCubic,
	EaseExponential,
	EaseElastic
}

/// <summary>
/// Base of the timed actions. Each is a component on a holder object; only the action that
/// runAction() was called on drives itself from Update, and composite actions step their children,
/// so destroying the holder stops them all.
/// </summary>
public abstract class CAction : MonoBehaviour
{
	protected float mfDuration;
	protected float mfElapsed;
	protected bool mbDone;
	private bool mbRunning;

	public void runAction()
	{
		startWithTarget();
		mbRunning = true;
	}

	protected void Update()
	{
		if(mbRunning) {
			step(Time.deltaTime);
			mbRunning = !mbDone;
		}
	}

	public float duration
	{
		get { return mfDuration; }
	}

	public bool isDone()
	{
		return mbDone;
	}

	/// <summary>
	/// Reads the target's current state; called when the action begins, not when it is built.
	/// </summary>
	public virtual void startWithTarget()
	{
		mfElapsed = 0f;
		mbDone = false;
	}

	/// <summary>
	/// Advances by dt seconds and returns the time left over once the action has ended, so the next
	/// action of a sequence can use it in the same frame.
	/// </summary>
	public virtual float step(float dt)
	{
		mfElapsed += dt;
		update(mfDuration > 0f ? Mathf.Min(mfElapsed / mfDuration, 1f) : 1f);
		mbDone = mfElapsed >= mfDuration;
		return mbDone ? mfElapsed - mfDuration : 0f;
	}

	/// <summary>
	/// Applies progress t (0 at the start, 1 at the end; an elastic ease goes past both).
	/// </summary>
	public virtual void update(float t)
	{
		// Nothing to apply by default: a delay only takes time.
	}
}
