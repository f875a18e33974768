using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lays out what a test needs of the game's scene, as the engine would load it, and clears it after
public class SceneTest : IDisposable
{
    List<GameObject> mMade = new List<GameObject>();

    protected GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        mMade.Add(go);
        return go;
    }

    protected static string ServerUrl()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs", "server")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return new Uri(Path.Combine(dir, "stubs", "server") + "/").AbsoluteUri;
    }

    protected NetController MakeNet(string url)
    {
        GameObject go = Make("Net");
        go.SetActive(false);
        NetController net = go.AddComponent<NetController>();
        net.ServerUrl = url;
        go.SetActive(true);
        return net;
    }

    protected GameManage MakeGame(Transform uiRoot, float time)
    {
        GameManage game = Make("Game").AddComponent<GameManage>();
        game.UIRoot = uiRoot;
        game.mTime = time;
        return game;
    }

    protected void MakeCamera()
    {
        GameObject camera = Make("Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
    }

    protected GameObject MakeBox(string name, Transform parent, float x, float y)
    {
        GameObject box = Make(name, parent);
        box.transform.localPosition = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
        return box;
    }

    protected UILabel MakeToolLabel(TOOLKIND kind)
    {
        GameObject go = Make("Tool" + kind);
        go.AddComponent<UpdataTool>().ToolKind = kind;
        return go.AddComponent<UILabel>();
    }

    // The tutorial prefab as Teacher.cs uses it: its widget, the hand, and the help label inside a box
    protected static void PutTeacherPrefab()
    {
        GameObject prefab = new GameObject("Teacher");
        Engine.PutResource("Teacher", prefab);
        Teacher teacher = prefab.AddComponent<Teacher>();
        teacher.widget = prefab.AddComponent<UIWidget>();
        GameObject hand = new GameObject("Hand");
        hand.transform.parent = prefab.transform;
        teacher.Hand = hand.transform;
        GameObject box = new GameObject("Box");
        box.transform.parent = prefab.transform;
        GameObject help = new GameObject("Help");
        help.transform.parent = box.transform;
        help.AddComponent<UILabel>();
        teacher.Helpstr = help.AddComponent<Translate>();
    }

    public void Dispose()
    {
        foreach (GameObject go in mMade)
            GameObject.Destroy(go);
        PlayerPrefs.DeleteAll();
        UserData.GetInstance().ReadData();
        UserManage.GetInstance().gGameOver = false;
    }
}
