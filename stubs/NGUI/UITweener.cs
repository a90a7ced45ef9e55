// Stands in for NGUI's UITweener: the base of TweenPosition and TweenScale. Once enabled it waits
// `delay` seconds, then moves its factor from 0 to 1 over `duration` seconds (linear, played once),
// sampling the tweened value each frame, and switches itself off at the end. A tween starts switched off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>Seconds to wait before the tween starts.</summary>
	public float delay = 0f;

	/// <summary>Seconds that the tween takes.</summary>
	public float duration = 1f;

	bool mStarted = false;
	float mStartTime = 0f;
	float mFactor = 0f;

	void Awake()
	{
		// The game's windows hold their tweens switched off until the code plays one (ResetToBeginning,
		// enabled = true).
		enabled = false;
	}

	protected void Update()
	{
		float time = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += (duration > 0f ? 1f / duration : 1000f) * Time.deltaTime;
		if (duration == 0f || mFactor > 1f)
		{
			mFactor = 1f;
			Sample(mFactor, true);
			enabled = false;
			return;
		}
		Sample(mFactor, false);
	}

	/// <summary>Puts the tween back to its start: the value is set to `from` and the delay is waited again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = 0f;
		Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	/// <summary>Sets the tweened value for the factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}
