// The host's part: what Unity and the phone do for the game and no more. It makes the scene objects that the
// game finds by name, puts Client and RunSdk on an object named "Client", runs frames and turns typed lines
// into taps and keys. Program.cs reads the lines from the console; tests call the same methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameHost
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Builds the scene as the game's Unity scene holds it and starts the game: Client's Awake runs when it is
    /// added, its Start with the first frame.
    /// </summary>
    public static GameHost Start(string playerPrefsPath = null)
    {
        Host.Reset();
        if (playerPrefsPath != null) Host.PlayerPrefsPath = playerPrefsPath;

        new GameObject("Scene Root");
        GameObject cameras = new GameObject("Cameras");
        new GameObject("Main Camera").AddComponent<Camera>().transform.parent = cameras.transform;

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<AudioSource>();
        new GameObject("Anchor").transform.parent = uiCamera.transform;

        new GameObject("bgSource").AddComponent<AudioSource>();
        new GameObject("sceneSource").AddComponent<AudioSource>();

        GameObject client = new GameObject("Client");
        client.AddComponent<Client>();
        client.AddComponent<RunSdk>();

        GameHost host = new GameHost();
        host.Wait(FrameTime * 2);
        return host;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));
    }

    /// <summary>
    /// The active object at PATH ("Name" or a path's last parts, "MainPanel/Start").
    /// </summary>
    public GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>
    /// A tap, as NGUI delivers it: press, release and click on the touched object.
    /// </summary>
    public void Click(string path)
    {
        GameObject go = Find(path);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    public void Press(string path)
    {
        Find(path).SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    public void Release(string path)
    {
        Find(path).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Frames(2);
    }

    public void Key(string name)
    {
        Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        Frames(1);
        Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        Frames(1);
    }

    /// <summary>
    /// The text of the active labels, as "path: text", in scene order.
    /// </summary>
    public List<string> Labels()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in Host.Roots) AddLabels(root.transform, root.name, lines);
        return lines;
    }

    void AddLabels(Transform t, string path, List<string> lines)
    {
        if (!t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.text != "") lines.Add(path + ": " + label.text);
        foreach (Transform child in t) AddLabels(child, path + "/" + child.name, lines);
    }

    public bool Quit
    {
        get { return Host.QuitRequested; }
    }

    /// <summary>
    /// Runs one typed line: click PATH, press PATH, release PATH, key NAME, wait SECONDS or quit.
    /// Returns false when the game should end.
    /// </summary>
    public bool Run(string line)
    {
        string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click": Click(arg); break;
            case "press": Press(arg); break;
            case "release": Release(arg); break;
            case "key": Key(arg); break;
            case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "quit": return false;
            case "": Frames(1); break;
            default: throw new ArgumentException("unknown command " + parts[0]);
        }
        return !Quit;
    }
}
