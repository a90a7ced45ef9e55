// Stands in for NGUI's UISprite: a widget that shows one sprite of an atlas by name, optionally filled
// only in part (fillAmount).
using UnityEngine;

public class UISprite : MonoBehaviour
{
	string mSpriteName = "";
	float mFillAmount = 1f;

	/// <summary>The name of the atlas sprite shown; null is kept as an empty string, as NGUI does.</summary>
	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = string.IsNullOrEmpty(value) ? "" : value; }
	}

	/// <summary>The part of a filled sprite that is drawn, kept within 0..1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// As NGUI's widgets do: snaps the local position to whole pixels and the scale to 1 (keeping its
	/// sign). NGUI also sizes the widget to the sprite's pixels in the atlas; there is no atlas here.
	/// </summary>
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}
}
