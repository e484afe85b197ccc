/*
 * Checks the pieces below the screens: easing curves, action sequencing and spawning, the sprite
 * atlas and sprite manager, the two XP bars, a pop-up's tween and two movers. EaseCurveTests
 * builds only bare GameObjects and needs no game. PartsTests inherits GameTest, so the scene's
 * managers exist and Wait advances real frames. Each test builds its objects and actions, starts
 * them, then reads positions, scales or flags after set waits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EaseCurveTests
{
	[Theory]
	[InlineData(typeof(CEaseCubic), EaseType.EaseIn, 0.015625f)]
	[InlineData(typeof(CEaseCubic), EaseType.EaseOut, 0.578125f)]
	[InlineData(typeof(CEaseCubic), EaseType.EaseInOut, 0.0625f)]
	[InlineData(typeof(CEaseExponential), EaseType.EaseIn, 0.0055243f)]
	[InlineData(typeof(CEaseExponential), EaseType.EaseOut, 0.8232233f)]
	[InlineData(typeof(CEaseExponential), EaseType.EaseInOut, 0.015625f)]
	[InlineData(typeof(CEaseElastic), EaseType.EaseIn, -0.0055243f)]
	[InlineData(typeof(CEaseElastic), EaseType.EaseOut, 0.9116117f)]
	[InlineData(typeof(CEaseElastic), EaseType.EaseInOut, -0.0078125f)]
	public void CurveRunsFromZeroToOne(Type curve, EaseType easeType, float atQuarter)
	{
		CEaseAction ease = (CEaseAction)new GameObject("ease").AddComponent(curve);
		// An ease wraps an inner action; a CDelayTime is enough because only ease(t) is read.
		ease.actionWithAction(new GameObject("inner").AddComponent<CDelayTime>(), easeType);
		Assert.Equal(0f, ease.ease(0f), 5);
		Assert.Equal(1f, ease.ease(1f), 5);
		Assert.Equal(atQuarter, ease.ease(0.25f), 5);
	}
}

public class PartsTests : GameTest
{
	[Fact]
	public void SequenceRunsItsActionsInOrderAfterTheirDelays()
	{
		GameObject holder = new GameObject("holder");
		string calls = "";
		CSequence sequence = holder.AddComponent<CSequence>();
		// Five actions: each callback runs only after the delay before it has finished.
		sequence.actionWithActions(Call(holder, () => calls += "a"), Delay(holder, 0.5f), Call(holder, () => calls += "b"), Delay(holder, 0.5f), Call(holder, () => calls += "c"));
		sequence.runAction();
		Host.Run(1);
		Assert.Equal("a", calls);
		Wait(0.4f);
		Assert.Equal("a", calls);
		// About 0.6 s in, the first 0.5 s delay has passed, so "b" has run; 1.2 s covers both
		// delays.
		Wait(0.2f);
		Assert.Equal("ab", calls);
		Wait(0.6f);
		Assert.Equal("abc", calls);
		Assert.True(sequence.isDone());
		// A finished sequence runs nothing again.
		Wait(0.5f);
		Assert.Equal("abc", calls);
	}

	[Fact]
	public void SpawnIsDoneWhenItsLongestActionIs()
	{
		GameObject target = new GameObject("target");
		target.transform.localScale = new Vector3(1, 1, 1);
		CMoveTo move = target.AddComponent<CMoveTo>();
		move.actionWith(target, new Vector3(2, 0, 0), 0.2f);
		CScaleTo scale = target.AddComponent<CScaleTo>();
		scale.actionWith(target, new Vector2(3, 3), 0.6f);
		CSpawnAction spawn = target.AddComponent<CSpawnAction>();
		// The 0.2 s move and the 0.6 s scale run together. At 0.3 s the move has ended at x 2 and
		// the scale is midway between 1 and 3; at 0.7 s both are done.
		spawn.actionWithActions(scale, move);
		spawn.runAction();
		Wait(0.3f);
		Assert.Equal(2f, target.transform.position.x, 4);
		Assert.InRange(target.transform.localScale.x, 1.5f, 2.5f);
		Assert.False(spawn.isDone());
		Wait(0.4f);
		Assert.True(spawn.isDone());
		Assert.Equal(3f, target.transform.localScale.x, 4);
	}

	[Theory]
	[InlineData("Mango.png", true, 128f, 0f)]
	[InlineData("Banana.png", false, 0f, 0f)]
	public void AtlasFindsTheFramesOfItsTable(string name, bool found, float x, float y)
	{
		SpriteAtlasDataHandler atlas = Gui._friutManager._spriteManager.GetComponent<SpriteAtlasDataHandler>();
		Rect frame;
		Assert.Equal(found, atlas.getFrame(name, out frame));
		Assert.Equal(x, frame.x);
		Assert.Equal(y, frame.y);
		Assert.Equal(found ? 128f : 0f, frame.width);
	}

	[Theory]
	[InlineData("Apple.png", 1)]
	[InlineData("Banana.png", 0)]
	public void SpriteDataInitGivesTheManagerASpriteAndRemoveTakesItBack(string frameName, int sprites)
	{
		LinkedSpriteManager manager = Gui._friutManager._spriteManager.GetComponent<LinkedSpriteManager>();
		GameObject fruit = new GameObject("fruit");
		SpriteData data = fruit.AddComponent<SpriteData>();
		data.mSpriteFrameName = frameName;
		data.mSpriteManager = manager;
		data.mSpriteAtlasDataHandler = Gui._friutManager._spriteManager.GetComponent<SpriteAtlasDataHandler>();
		data.Init();
		// A found frame registers one sprite whose client is the fruit; a missing frame registers
		// none. Either way removeSprite leaves none for that client.
		Assert.Equal(sprites, manager.Sprites.Count(s => s.client == fruit && s.frameName == frameName));
		data.removeSprite();
		Assert.DoesNotContain(manager.Sprites, s => s.client == fruit);
	}

	// The bar starts at x 0.09 and only moves right.
	[Theory]
	[InlineData(0.5f, 0.21f)]
	[InlineData(0.1f, 0.09f)]
	public void XpBarMovesTowardItsShareOfTheEnd(float xp, float x)
	{
		GameObject bar = new GameObject("bar");
		bar.AddComponent<GUITexture>();
		bar.AddComponent<ProgressBarScript>().setProgressBarBegin(xp);
		Wait(3);
		// The range allows the bar's last step to pass its target slightly; 0.1 keeps it at its
		// start.
		Assert.InRange(bar.transform.position.x, x, x + 0.0033f);
	}

	[Fact]
	public void MenuXpBarIsScaledToTheXp()
	{
		PlayerPrefs.SetFloat("Xp", 0.5f);
		OpenSecondMenu();
		GameObject bar = GameObject.Find("lifeBarMenu");
		// Xp 0.5 gives a scaling x of 0.2, and the transform takes that scale with y 0.02.
		Assert.Equal(0.2f, bar.GetComponent<MenuProgressBarScript>().mScaling.x, 5);
		Assert.Equal(0.2f, bar.transform.localScale.x, 5);
		Assert.Equal(0.02f, bar.transform.localScale.y, 5);
	}

	// A pop-up reaches its end and is then destroyed: with no tween at once, begun again after its delay.
	[Theory]
	[InlineData(EaseActionType.EaseNone, false)]
	[InlineData(EaseActionType.EaseNormal, true)]
	public void PopUpEndsAtItsEndAndIsDestroyed(EaseActionType actionType, bool begunAgain)
	{
		GameObject popup = new GameObject("popup");
		popup.AddComponent<GUITexture>();
		ComboGUI combo = popup.AddComponent<ComboGUI>();
		combo._actionType = actionType;
		combo._EndPos = new Vector3(0.5f, 0.8f, 0);
		combo._InitialStartDelay = 0.2f;
		combo._duration = 0.5f;
		Host.Run(1);
		if (begunAgain)
		{
			combo.beginAnimationWithCallBack();
			// Half a second in (0.2 s delay plus 0.3 s of the 0.5 s tween) the pop-up is alive and
			// between start and end.
			Wait(0.5f);
			Assert.True(popup);
			Assert.InRange(popup.transform.position.y, 0.1f, 0.7f);
		}
		Wait(0.5f);
		Assert.Equal(0.8f, popup.transform.position.y, 4);
		Assert.False(popup);
	}

	// The piece moved is the client object, from where it stands.
	[Theory]
	[InlineData(typeof(moveDown))]
	[InlineData(typeof(MoveToScr))]
	public void MoverMovesItsClientFromItsOwnPosition(Type mover)
	{
		GameObject client = new GameObject("client");
		client.transform.position = new Vector3(2, 0, 1);
		// dynamic lets one test set the same members on either mover type. Halfway to x 4,
		// reaching x 3 shows the move began at the client's x 2.
		dynamic move = new GameObject("mover").AddComponent(mover);
		move._clientObject = client;
		move._end = new Vector2(4, 0);
		move.beginMove();
		Wait(0.5f);
		Assert.Equal(3f, client.transform.position.x, 1);
	}

	static CCallFunc Call(GameObject holder, CCallFunc.callBack callBack)
	{
		// Several actions of one type can sit on the same holder, each as its own component.
		CCallFunc call = holder.AddComponent<CCallFunc>();
		call.actionWithCallBack(callBack);
		return call;
	}

	static CDelayTime Delay(GameObject holder, float seconds)
	{
		CDelayTime delay = holder.AddComponent<CDelayTime>();
		delay.actionWithDuration(seconds);
		return delay;
	}
}
