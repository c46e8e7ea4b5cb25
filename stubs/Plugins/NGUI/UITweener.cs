// Replacement of NGUI's UITweener: the base of the game's tween components. While enabled it
// moves a factor from 0 to 1 (or back) over duration seconds of real (unscaled) time after delay,
// eases it by method, hands it to the subclass's OnUpdate, then disables itself and calls
// onFinished once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public delegate void OnFinished();

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;

	// Called once when a forward or reverse play ends, then cleared.
	public OnFinished onFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	float mDelayLeft = 0f;
	bool mStarted = false;

	protected void Update()
	{
		float delta = Time.unscaledDeltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}

		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f)
				return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;

			OnFinished finished = onFinished;
			onFinished = null;
			if (finished != null)
				finished();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Eases the factor and applies it.
	void Sample(float factor, bool isFinished)
	{
		float val = factor;
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Cos(factor * Mathf.PI * 0.5f);
				break;
			case Method.EaseOut:
				val = Mathf.Sin(factor * Mathf.PI * 0.5f);
				break;
			case Method.EaseInOut:
				val = 0.5f - 0.5f * Mathf.Cos(factor * Mathf.PI);
				break;
		}
		OnUpdate(val, isFinished);
	}

	// Sets the direction and starts playing from where the tween stands.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Goes back to the start of the current direction (from, or to when playing in reverse) and
	// waits the delay again.
	public void Reset()
	{
		mStarted = false;
		mFactor = (mDirection < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds the tween to go, or reuses the one there, and restarts it forward over duration.
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}
}
