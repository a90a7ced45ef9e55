// Stands in for NGUI's UIRoot: the top of the UI tree. Its activeHeight is the UI's height in virtual
// pixels (here the fixed-size style: manualHeight).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>The UI's height in virtual pixels.</summary>
	int manualHeight = 640;

	/// <summary>The height that the UI is laid out for.</summary>
	public int activeHeight
	{
		get { return manualHeight; }
	}
}
