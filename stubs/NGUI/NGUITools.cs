// Stands in for NGUI's NGUITools: helper functions. Only Destroy is used.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Destroys the object. A GameObject is detached from its parent first, so that it leaves the tree at
	/// once while the engine removes it at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj != null)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.transform.parent = null;
			}
			Object.Destroy(obj);
		}
	}
}
