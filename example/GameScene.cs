/*
 * Builds the scene the game's scripts run in, making each GameObject through Make so it is tracked
 * in mObjects for Clear. The net controller is made before the game, camera, sound and UI objects,
 * so the strings it downloads on waking are already in UserManage when later components wake. The
 * blocks and tool button are UI-root children with box colliders, placed so a click at their
 * position hits them. Sound clips and a tutorial prefab are registered as resources for the
 * scripts to load. Objects whose scripts need fields before Awake are built inactive and then
 * switched on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The scene that the engine would load for the game's scripts, with the assets that they load from Resources
public class GameScene
{
    /// <summary>
    /// Every object made through Make, which Clear destroys; PutTeacher's prefab objects are made
    /// directly and are not listed here.
    /// </summary>
    public List<GameObject> mObjects = new List<GameObject>();
    public GameObject mUIRoot;
    public GameManage mGame;
    public SoundManage mSound;
    public GameObject mToolButton;
    /// <summary>
    /// Indexed by TOOLKIND value, 0 to 3, one label per tool.
    /// </summary>
    public UILabel[] mToolLabels = new UILabel[4];
    public UILabel mText;

    public GameScene()
    {
        // Made first, since MakeBox, the tool labels and the text label are parented to its
        // transform.
        mUIRoot = Make("UI Root");
        MakeNet(ServerUrl());
        mGame = Make("Game").AddComponent<GameManage>();
        mGame.UIRoot = mUIRoot.transform;
        // Grid origin used by Cell: column 0 starts at x -300 and row 0 at y 300, rows going down.
        mGame.mXOffset = -300;
        mGame.mYOffset = 300;
        // GameManage.Start only schedules TimeTick when mTime is above zero, and Start runs on the
        // first RunFrame, after this has been set.
        mGame.mTime = 60;
        GameObject camera = Make("Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        Make("Touch").AddComponent<TouchPos>();
        GameObject source = Make("Source");
        source.AddComponent<AudioSource>();
        mSound = Make("Sounds").AddComponent<SoundManage>();
        mSound.source = source;
        // Registered under these Resources paths; Resources.Load gives null for any path that is
        // not registered.
        Engine.PutResource("Sounds/bg", new AudioClip());
        Engine.PutResource("Sounds/hit", new AudioClip());
        // Column 0 row 0 gives a block centred at (-258, 258).
        MakeBlock(0, 0);
        MakeBlock(2, 1);
        MakeBlock(3, 4);
        // Box 100 wide at (500, -400) under the UI root; a click within 50 of that centre on both
        // axes hits it.
        mToolButton = MakeBox("TimeButton", 500, -400, 100);
        mToolButton.AddComponent<ButtonController>().ToolKind = TOOLKIND.TIME;
        for (int i = 0; i < 4; i++)
        {
            // The name is "Tool" plus the enum name, so index 0 gives "ToolTIME".
            GameObject label = Make("Tool" + (TOOLKIND)i, mUIRoot.transform);
            mToolLabels[i] = label.AddComponent<UILabel>();
            label.AddComponent<UpdataTool>().ToolKind = (TOOLKIND)i;
        }
        GameObject text = Make("Text", mUIRoot.transform);
        // While the object is inactive, AddComponent doesn't wake the new script, so Translate's
        // Awake waits until TranslateIndex is set; SetActive(true) then wakes it.
        text.SetActive(false);
        mText = text.AddComponent<UILabel>();
        text.AddComponent<Translate>().TranslateIndex = 1;
        text.SetActive(true);
        PutTeacher();
    }

    public GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object as a root of the scene.
        go.transform.parent = parent;
        mObjects.Add(go);
        return go;
    }

    // stubs/server/ of this checkout, where the game's server is played
    public static string ServerUrl()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up one directory at a time from the app's base directory until the stubs/server
        // folder is found. TrimEnd removes the trailing slash so that GetDirectoryName returns the
        // parent and not the same directory.
        while (!Directory.Exists(Path.Combine(dir, "stubs", "server")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        // AbsoluteUri gives a file URI, and the trailing slash lets NetController append a file
        // name such as strings.csv directly.
        return new Uri(Path.Combine(dir, "stubs", "server") + "/").AbsoluteUri;
    }

    // Its fields are set before it wakes, as the engine sets a scene's
    public NetController MakeNet(string url)
    {
        GameObject go = Make("Net");
        // On an inactive object AddComponent skips Awake; SetActive(true) runs it once ServerUrl
        // is set, because Awake downloads from that URL.
        go.SetActive(false);
        NetController net = go.AddComponent<NetController>();
        net.ServerUrl = url;
        go.SetActive(true);
        return net;
    }

    public GameObject MakeBox(string name, float x, float y, float size)
    {
        GameObject box = Make(name, mUIRoot.transform);
        box.transform.localPosition = new Vector3(x, y, 0);
        // Physics.Raycast counts a hit when the click is within half of this size of the box
        // centre.
        box.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        return box;
    }

    // A block in that column and row of the grid
    public Vector3 Cell(int x, int y)
    {
        // Cells are 85 wide and the 42 moves to the cell centre; Cell(2, 1) is (-300 + 170 + 42,
        // 300 - 85 - 42) = (-88, 173).
        return new Vector3(mGame.mXOffset + 85 * x + 42, mGame.mYOffset - 85 * y - 42, 0);
    }

    void MakeBlock(int x, int y)
    {
        // Each block is an 85-wide box tagged "Player", centred in its cell.
        MakeBox("Block", Cell(x, y).x, Cell(x, y).y, 85).tag = "Player";
    }

    // The tutorial prefab as Teacher.cs uses it: its widget, the hand, and the help label inside a box
    static void PutTeacher()
    {
        GameObject prefab = new GameObject("Teacher");
        // Registering the object first marks it as a prefab and takes it out of the scene, so the
        // Teacher added next does not wake until Instantiate copies it.
        Engine.PutResource("Teacher", prefab);
        Teacher teacher = prefab.AddComponent<Teacher>();
        teacher.widget = prefab.AddComponent<UIWidget>();
        // Program finds the hand by the name "Hand" and the help label as the first child of "Box"
        // on the copy.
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

    public void Clear()
    {
        // Destroys each tracked root object, and with it its children.
        foreach (GameObject go in mObjects)
            GameObject.Destroy(go);
    }
}
