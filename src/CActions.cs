/*
 * Concrete timed actions on top of CAction: movers, scalers, a rotator, colour changers, a delay
 * and a callback, plus the composites that drive other actions. Each leaf reads its start state in
 * startWithTarget and maps progress t to a value in update. CSequence and CSpawnAction pass frame
 * time to their children's step, and CEaseAction bends t before handing it to its inner action's
 * update, so the inner action's own step never runs.
 */
using UnityEngine;

public class CMoveTo : CAction
{
	private GameObject mobjTarget;
	private Vector3 mvStart;
	private Vector3 mvEnd;
	private bool mbKeepZ;

	public void actionWith(GameObject target, Vector3 end, float duration)
	{
		mobjTarget = target;
		mvEnd = end;
		mfDuration = duration;
		mbKeepZ = false;
	}

	// A 2D end leaves z (the GUI draw order) where it is.
	public void actionWith(GameObject target, Vector2 end, float duration)
	{
		actionWith(target, new Vector3(end.x, end.y, 0f), duration);
		// Set after the call, because the Vector3 overload resets mbKeepZ to false.
		mbKeepZ = true;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		mvStart = mobjTarget.transform.position;
		// With a 2D end, z is copied from the start read at run time, so draw order is kept.
		if(mbKeepZ)
			mvEnd.z = mvStart.z;
	}

	public override void update(float t)
	{
		mobjTarget.transform.position = mvStart + (mvEnd - mvStart) * t;
	}
}

public class CScaleTo : CAction
{
	private GameObject mobjTarget;
	private Vector2 mvStart;
	private Vector2 mvEnd;

	public void actionWith(GameObject target, Vector2 end, float duration)
	{
		mobjTarget = target;
		mvEnd = end;
		mfDuration = duration;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		Vector3 lvScale = mobjTarget.transform.localScale;
		mvStart = new Vector2(lvScale.x, lvScale.y);
	}

	public override void update(float t)
	{
		Vector2 lvScale = mvStart + (mvEnd - mvStart) * t;
		// Only x and y are eased; z scale is left as it is.
		mobjTarget.transform.localScale = new Vector3(lvScale.x, lvScale.y, mobjTarget.transform.localScale.z);
	}
}

public class CRotateFromTo : CAction
{
	private GameObject mobjTarget;
	private Vector3 mvFrom;
	private Vector3 mvTo;

	public void actionWith(GameObject target, Vector3 fromEuler, Vector3 toEuler, float duration)
	{
		mobjTarget = target;
		mvFrom = fromEuler;
		mvTo = toEuler;
		mfDuration = duration;
	}

	/// <summary>
	/// From and to are fixed when the action is set up, not read from the target.
	/// </summary>
	public override void update(float t)
	{
		mobjTarget.transform.rotation = Quaternion.Euler(mvFrom + (mvTo - mvFrom) * t);
	}
}

public class CChangeColorMat : CAction
{
	private Material mmatTarget;
	private Color mcolStart;
	private Color mcolEnd;

	public void actionWith(Material material, Color end, float duration)
	{
		mmatTarget = material;
		mcolEnd = end;
		mfDuration = duration;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		mcolStart = mmatTarget.color;
	}

	public override void update(float t)
	{
		mmatTarget.color = mcolStart + (mcolEnd - mcolStart) * t;
	}
}

public class CChangeColorGUITexture : CAction
{
	private GUITexture mgtTarget;
	private Color mcolStart;
	private Color mcolEnd;

	public void actionWith(GUITexture texture, Color end, float duration)
	{
		mgtTarget = texture;
		mcolEnd = end;
		mfDuration = duration;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		mcolStart = mgtTarget.color;
	}

	public override void update(float t)
	{
		mgtTarget.color = mcolStart + (mcolEnd - mcolStart) * t;
	}
}

public class CDelayTime : CAction
{
	public void actionWithDuration(float duration)
	{
		mfDuration = duration;
	}
}

public class CCallFunc : CAction
{
	public delegate void callBack();
	private callBack mCallBack;

	public void actionWithCallBack(callBack method)
	{
		mCallBack = method;
		// Zero duration makes the first step pass t = 1, so the callback fires once and the action
		// is done in that step, handing the whole dt on.
		mfDuration = 0f;
	}

	public override void update(float t)
	{
		mCallBack();
	}
}

/// <summary>
/// Runs its actions one after another; time left over when one ends goes to the next.
/// </summary>
public class CSequence : CAction
{
	private CAction[] mActions;
	private int miIndex;

	public void actionWithActions(params CAction[] actions)
	{
		mActions = actions;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		miIndex = 0;
		// The first child is started here, so the array must hold at least one action.
		mActions[0].startWithTarget();
	}

	public override float step(float dt)
	{
		while(miIndex < mActions.Length) {
			// Leftover time carries forward: with children of 0.5 s and 1 s, a 0.6 s step ends the
			// first and gives 0.1 s to the second in the same call.
			dt = mActions[miIndex].step(dt);
			// A child still running keeps the sequence waiting and no time is left over.
			if(!mActions[miIndex].isDone())
				return 0f;
			miIndex++;
			if(miIndex < mActions.Length)
				mActions[miIndex].startWithTarget();
		}
		mbDone = true;
		return dt;
	}
}

/// <summary>
/// Runs its actions together; done when the longest is.
/// </summary>
public class CSpawnAction : CAction
{
	private CAction[] mActions;

	public void actionWithActions(params CAction[] actions)
	{
		mActions = actions;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		foreach(CAction lAction in mActions)
			lAction.startWithTarget();
	}

	public override float step(float dt)
	{
		float lfLeft = dt;
		// Assumed done, then cleared by any child still running after this step; children already
		// done are skipped.
		mbDone = true;
		foreach(CAction lAction in mActions) {
			if(!lAction.isDone()) {
				// The smallest leftover is kept, so the time handed on is measured from the
				// longest child's end.
				lfLeft = Mathf.Min(lfLeft, lAction.step(dt));
				mbDone = mbDone && lAction.isDone();
			}
		}
		return mbDone ? lfLeft : 0f;
	}
}

/// <summary>
/// Runs the inner action over its own duration with the progress passed through a curve. Each
/// curve is given as its ease-in form; ease-out and ease-in-out are mirrored from it.
/// </summary>
public abstract class CEaseAction : CAction
{
	private CAction mInner;
	private EaseType mEaseType;

	public void actionWithAction(CAction action, EaseType easeType)
	{
		mInner = action;
		mEaseType = easeType;
		// Duration is copied when set up, so it must be set on the inner action before this call.
		mfDuration = action.duration;
	}

	public override void startWithTarget()
	{
		base.startWithTarget();
		mInner.startWithTarget();
	}

	public override void update(float t)
	{
		mInner.update(ease(t));
	}

	public float ease(float t)
	{
		switch(mEaseType)
		{
		case EaseType.EaseIn:
			return easeIn(t);
		case EaseType.EaseOut:
			// Ease-out mirrors ease-in: cubic at t = 0.5 gives 1 - 0.125 = 0.875.
			return 1f - easeIn(1f - t);
		default:
			// Each half runs the curve at double speed: cubic at t = 0.25 gives easeIn(0.5) / 2 =
			// 0.0625.
			return t < 0.5f ? easeIn(2f * t) / 2f : 1f - easeIn(2f - 2f * t) / 2f;
		}
	}

	protected abstract float easeIn(float t);
}

public class CEaseNone : CEaseAction
{
	public void actionWithAction(CAction action)
	{
		actionWithAction(action, EaseType.EaseIn);
	}

	protected override float easeIn(float t)
	{
		return t;
	}
}

public class CEaseCubic : CEaseAction
{
	protected override float easeIn(float t)
	{
		return t * t * t;
	}
}

public class CEaseExponential : CEaseAction
{
	protected override float easeIn(float t)
	{
		// 2^(10(t-1)) is 1 at t = 1 and 0.03125 at t = 0.5; without the guard, t = 0 would give
		// about 0.001 instead of 0.
		return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
	}
}

public class CEaseElastic : CEaseAction
{
	private const float PERIOD = 0.3f;

	// Swings below zero before reaching 1; both ends are pinned, as the swing never quite dies out.
	protected override float easeIn(float t)
	{
		if(t <= 0f)
			return 0f;
		if(t >= 1f)
			return 1f;
		float lfShift = PERIOD / 4f;
		// At t = 0.9: 2^-1 = 0.5 and the sine of (-0.175 × 2π / 0.3) is 0.5, so the value is
		// -0.25, below the start.
		return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - lfShift) * 2f * Mathf.PI / PERIOD);
	}
}
