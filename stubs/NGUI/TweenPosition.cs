// Stands in for NGUI's TweenPosition: tweens the object's local position from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	void Awake()
	{
		// As NGUI does when the component is added: both ends start at the current position.
		from = transform.localPosition;
		to = from;
		// The game's windows hold their tweens switched off until the code plays one
		// (ResetToBeginning, enabled = true).
		enabled = false;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
