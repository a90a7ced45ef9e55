// Stands in for NGUI's UIPanel: a panel that clips its children; clipOffset shifts the clipped area
// (a scroll view's position).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	Vector2 mClipOffset = Vector2.zero;

	/// <summary>The offset of the clipping region.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}
}
