using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small track given to a race as its input: what a level's map prefabs hold in the game (engine scenes,
/// blank placeholders here). Ground pieces are unit BoxColliders on layer 8, scaled to the road's width and
/// length and named apart (ranking counts the pieces passed by name); paths are iTweenPath objects under the
/// names that Scene.Load asks for: "Map{m_nMapID}_Path1..3" for the AI bikes, "Map{m_nMapID}_Path4..6" for the cars,
/// "Map{m_nMapID}_{m_nBgMode}_Item{n}" for the items (an item id at each node, 0 for none).
/// The road runs straight from the level's start point (RoadTemplate.m_fPlayerStart: x, z, yaw) along its heading; a
/// place on it is given as (side: to the right of the start line's centre, ahead: along the road).
/// </summary>
public class Track
{
    public const float Width = 30f;
    public const float PieceLength = 20f;

    readonly RoadTemplate road;
    readonly List<GameObject> objects = new List<GameObject>();
    readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
    readonly Vector3 start;
    readonly Vector3 forward;
    readonly Vector3 right;

    public Track(RoadTemplate road)
    {
        this.road = road;
        start = new Vector3(road.m_fPlayerStart[0], 0, road.m_fPlayerStart[1]);
        forward = Quaternion.Euler(0, road.m_fPlayerStart[2], 0) * Vector3.forward;
        right = Quaternion.Euler(0, road.m_fPlayerStart[2], 0) * new Vector3(1, 0, 0);
    }

    /// <summary>The level's track: road pieces from 20 behind the start to `length` ahead; the AI paths along
    /// three lanes 8 left, 4 left and 4 right of the player's line, 0.3 above the road (where the bikes' unit
    /// colliders meet the player's attack probe and their own item probe meets the items); the car paths 25
    /// beside the road; empty item paths (Items puts items on them).</summary>
    public static Track For(RoadTemplate road, float length = 300f)
    {
        Track track = new Track(road);
        for (float s = -PieceLength; s < length; s += PieceLength) track.Ground(s);
        float[] lanes = { -8f, -4f, 4f };
        for (int n = 0; n < 3; n++)
        {
            track.Path("Map" + road.m_nMapID + "_Path" + (n + 1), track.Line(lanes[n], 5f, length, 20f, 0.3f));
            track.Path("Map" + road.m_nMapID + "_Path" + (n + 4), track.Line(-Width / 2 - 10f, -PieceLength, length, 10f));
        }
        for (int n = 0; n < road.m_nPathItems.Length; n++) track.Items(n + 1);
        return track;
    }

    /// <summary>The place `side` to the right of the start line's centre and `ahead` along the road.</summary>
    public Vector3 At(float side, float ahead, float height = 0f)
    {
        return start + right * side + forward * ahead + new Vector3(0, height, 0);
    }

    /// <summary>Nodes every `step` along a line `side` of the centre, from `from` to `to` ahead (backwards
    /// when `to` is less than `from`), `height` above the road.</summary>
    public Vector3[] Line(float side, float from, float to, float step, float height = 0f)
    {
        List<Vector3> nodes = new List<Vector3>();
        float dir = to >= from ? 1 : -1;
        for (float s = from; (s - to) * dir <= 0; s += step * dir) nodes.Add(At(side, s, height));
        return nodes.ToArray();
    }

    /// <summary>A road piece whose top is at height 0, its near edge `ahead` along the road.</summary>
    public Track Ground(float ahead)
    {
        GameObject piece = new GameObject("road" + objects.Count);
        piece.layer = 8;
        piece.AddComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
        piece.transform.position = At(0, ahead + PieceLength / 2);
        piece.transform.eulerAngles = new Vector3(0, road.m_fPlayerStart[2], 0);
        piece.transform.localScale = new Vector3(Width, 1, PieceLength);
        objects.Add(piece);
        return this;
    }

    /// <summary>The path of that name (made, or given new nodes).</summary>
    public Track Path(string name, Vector3[] nodes, int[] itemIds = null)
    {
        if (!paths.TryGetValue(name, out iTweenPath path))
        {
            GameObject go = new GameObject(name);
            path = go.AddComponent<iTweenPath>();
            path.pathName = name;
            paths[name] = path;
            objects.Add(go);
        }
        path.nodes = new List<Vector3>(nodes);
        path.itemIds = new List<int>(itemIds ?? new int[nodes.Length]);
        return this;
    }

    /// <summary>Item path n of the level: each item id at its distance ahead on the player's line (0.3 above
    /// the road, where the bike's forward probe looks).</summary>
    public Track Items(int n, params (int id, float ahead)[] items)
    {
        List<Vector3> nodes = new List<Vector3>();
        List<int> ids = new List<int>();
        foreach ((int id, float ahead) in items)
        {
            nodes.Add(At(0, ahead, 0.3f));
            ids.Add(id);
        }
        return Path("Map" + road.m_nMapID + "_" + road.m_nBgMode + "_Item" + n, nodes.ToArray(), ids.ToArray());
    }

    /// <summary>The finish line: marker 1 (item 16) and, 3 further, marker 2 (item 17) at `ahead`.</summary>
    public static (int, float)[] Finish(float ahead)
    {
        return new (int, float)[] { (16, ahead), (17, ahead + 3) };
    }

    /// <summary>Registers the paths again, as a map's paths are when its prefabs are loaded anew (leaving a
    /// race forgets the registered paths).</summary>
    public void Reload()
    {
        foreach (iTweenPath path in paths.Values)
        {
            path.gameObject.SetActive(false);
            path.gameObject.SetActive(true);
        }
    }
}
