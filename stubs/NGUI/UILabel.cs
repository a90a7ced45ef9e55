// Stands in for NGUI's UILabel: a text widget. Keeps the text and colour that the game sets; the host
// prints the text of the active labels.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string mText = "";
	Color mColor = Color.white;

	/// <summary>The label's text; null is kept as an empty string, as NGUI does.</summary>
	public string text
	{
		get { return mText; }
		set { mText = string.IsNullOrEmpty(value) ? "" : value; }
	}

	/// <summary>The tint of the text.</summary>
	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}
}
