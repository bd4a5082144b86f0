// Stand-in for LTDescr (LeanTween tweening library), written from the project's call sites.
using System;
using UnityEngine;

/// <summary>
/// One running tween. Descriptors are never reused, so cancelling a finished one does nothing.
/// </summary>
public class LTDescr
{
	/// <summary>Runs once when the tween reaches its end; not on cancel.</summary>
	public Action onComplete;

	private readonly GameObject owner;
	private readonly float time;
	private readonly Action captureStart;
	private readonly Action<float> apply;
	private float delay;
	private float passed;
	private LeanTweenType ease = LeanTweenType.linear;
	private bool started;

	internal bool finished;

	internal LTDescr(GameObject pOwner, float pTime, Action pCaptureStart, Action<float> pApply)
	{
		owner = pOwner;
		time = pTime;
		captureStart = pCaptureStart;
		apply = pApply;
	}

	internal GameObject Owner
	{
		get { return owner; }
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	/// <summary>Postpones the start; the start values are read when the delay has passed.</summary>
	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>Reads the start values now instead of at the first step.</summary>
	public void init()
	{
		if (!started)
		{
			started = true;
			captureStart();
		}
	}

	/// <summary>Stops the tween where it is, without calling onComplete.</summary>
	public void cancel()
	{
		LeanTween.Remove(this);
	}

	/// <summary>One frame: returns true when the tween has reached its end.</summary>
	internal bool Step(float pDeltaTime)
	{
		if (delay > 0f)
		{
			delay -= pDeltaTime;
			if (delay > 0f)
			{
				return false;
			}
			// The part of the frame left after the delay counts as tween time.
			pDeltaTime = -delay;
			delay = 0f;
		}

		init();
		passed += pDeltaTime;
		float ratio = (time > 0f) ? Math.Min(passed / time, 1f) : 1f;
		apply(Ease(ratio));
		return ratio >= 1f;
	}

	/// <summary>True when the tween was given an object that has since been destroyed.</summary>
	internal bool OwnerDestroyed
	{
		get { return (object)owner != null && owner == null; }
	}

	private float Ease(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeInOutQuad:
				return (t < 0.5f) ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
			case LeanTweenType.easeInCirc:
				return 1f - (float)Math.Sqrt(1f - t * t);
			default:
				return t;
		}
	}
}
