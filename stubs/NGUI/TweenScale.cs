// Stands in for NGUI's TweenScale: tweens the object's local scale from `from` to `to`.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	void Awake()
	{
		// As NGUI does when the component is added: both ends start at the current scale.
		from = transform.localScale;
		to = from;
		// The game's windows hold their tweens switched off until the code plays one
		// (ResetToBeginning, enabled = true).
		enabled = false;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}
