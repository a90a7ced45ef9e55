// Stands in for iTweenPath (iTween's path editor component): a named path of node positions placed in a
// map. This game's paths also hold the item id placed at each node (0 for none). An enabled path is
// registered and found by its name (in any case) until it is disabled or the registry is cleared.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	/// <summary>The name that the path is found by.</summary>
	public string pathName = "";
	/// <summary>The path's node positions.</summary>
	public List<Vector3> nodes = new List<Vector3>();
	/// <summary>The item id placed at each node, one per node; 0 for none.</summary>
	public List<int> itemIds = new List<int>();

	static List<iTweenPath> paths = new List<iTweenPath>();

	void OnEnable()
	{
		if (!paths.Contains(this)) paths.Add(this);
	}

	void OnDisable()
	{
		paths.Remove(this);
	}

	static iTweenPath Find(string requestedName)
	{
		foreach (iTweenPath path in paths)
		{
			if (path != null && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
			{
				return path;
			}
		}
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly? " + requestedName);
		return null;
	}

	/// <summary>The node positions of the registered path with that name, or null if there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path = Find(requestedName);
		return path == null ? null : path.nodes.ToArray();
	}

	/// <summary>The item id at each node of the registered path with that name, or null if there is none.</summary>
	public static int[] GetPathItemIds(string requestedName)
	{
		iTweenPath path = Find(requestedName);
		return path == null ? null : path.itemIds.ToArray();
	}

	/// <summary>Forgets every registered path (a race is left; its map is destroyed).</summary>
	public static void ClearPathLines()
	{
		paths.Clear();
	}
}
