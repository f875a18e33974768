/*
 * Runs the game's scripts as the engine and the rest of the game would, printing what each step
 * shows. It builds the scene, gets the singletons and reads user data, then runs one zero-length
 * frame so every awake script gets Start. It then makes calls in this order: strings, data reset,
 * daily tasks, block clicks, sounds, the tutorial on the time button, and Android package info.
 * Frame lengths move a shared engine clock, so the order of these calls decides which timers have
 * fired at each printout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Plays the engine's part for the game's scripts: lays out their scene, runs frames and input, and makes the
// calls that the rest of the game would make, printing what each step shows
public static class Program
{
    /// <summary>
    /// Kept static so the Tools and Sounds helpers can read the scene's labels and sound object.
    /// </summary>
    static GameScene sScene;

    public static void Main()
    {
        sScene = new GameScene();
        UserManage user = UserManage.GetInstance();
        DailyTaskInfo tasks = DailyTaskInfo.GetInstance();
        UserData.GetInstance().ReadData();
        // Zero seconds: scripts get Start, which schedules the game clock, but no timer is due
        // yet.
        Engine.RunFrame(0);
        Console.WriteLine("server: " + GameScene.ServerUrl());
        Console.WriteLine("texts: " + string.Join(" | ", user.gStringList) + "; the text label shows \"" + sScene.mText.text + "\"");

        user.ResetData();
        Console.WriteLine("ResetData: game over " + user.gGameOver + ", best score " + user.BestScore + ", tools " + Tools());
        foreach (KeyValuePair<int, DailyTask> task in tasks.DaliyTaskDic)
            Console.WriteLine("  daily task " + task.Key + ": " + task.Value.TaskStr + " (type " + task.Value.Type + ", " + task.Value.TaskNum + " to do, reward " + task.Value.Reward + " x" + task.Value.RewardNum + ")");
        tasks.AddProgress(1, 1);
        tasks.AddProgress(1, 3);
        Console.WriteLine("  after a clear and a star in level 1: progress " + tasks.Task1Pro + ", " + tasks.Task2Pro + ", " + tasks.Task3Pro);

        Console.WriteLine("clicks on the blocks in column 2 row 1 and column 3 row 4:");
        // Clicks at the centres of two block cells. The camera sits at z -10, so its ray reaches
        // the colliders at z 0, and UICamera sends OnClick to whatever it hits.
        Engine.RunFrame(0.1f, sScene.Cell(2, 1));
        Engine.RunFrame(0.1f, sScene.Cell(3, 4));

        SoundManage sound = sScene.mSound;
        sound.PlayBgSound("bg");
        sound.PlaySound(0.5f, "hit");
        Console.WriteLine("sounds playing: " + Sounds());
        sound.SoundOn(false);
        Console.WriteLine("  sound off: " + Sounds());
        sound.SoundOn(true);
        Console.WriteLine("  sound on: " + Sounds());
        // These advance the clock by 0.6 s in total, so any invoke or timed Destroy due by then
        // runs before the sounds are listed again.
        Engine.RunFrame(0.1f);
        Engine.RunFrame(0.5f);
        Console.WriteLine("  0.6 s later: " + Sounds());
        sound.StopBgSound("bg");
        Console.WriteLine("  background stopped: " + Sounds());

        GameManage game = sScene.mGame;
        // The engine clock is at 0.8 s here, and the first TimeTick is due at 1 s, so 60 seconds
        // are still left.
        Console.WriteLine("clock: " + game.mTime + " s left");
        TeacherManage teach = TeacherManage.GetInstance();
        teach.CreateTeacher();
        teach.SetTouchObj(sScene.mToolButton);
        teach.SetHelpStr(2);
        teach.SetHandPos(sScene.mToolButton.transform.localPosition);
        // Two 1 s frames move the clock from 0.8 to 2.8 s, past the ticks due at 1 and 2 s, so the
        // remaining time shows whether the tutorial stopped them.
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        // Found by the name that Instantiate gives copies; if no copy is under the UI root, the
        // next line throws.
        Transform teacher = sScene.mUIRoot.transform.FindChild("Teacher(Clone)");
        Transform box = teacher.FindChild("Box");
        Console.WriteLine("tutorial on the time button: help \"" + box.GetChild(0).GetComponent<UILabel>().text + "\" at " + Show(box.localPosition)
            + ", hand at " + Show(teacher.FindChild("Hand").localPosition) + "; 2 s later the clock is paused: " + game.GetLevelState() + ", " + game.mTime + " s left");
        // A zero-length frame that only delivers a click at the button's position and advances no
        // timer.
        Engine.RunFrame(0, sScene.mToolButton.transform.localPosition);
        Console.WriteLine("  click on its copy: tools " + Tools() + ", tutorial open: " + (sScene.mUIRoot.transform.FindChild("Teacher(Clone)") != null));
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        Console.WriteLine("  2 s later the clock runs: " + !game.GetLevelState() + ", " + game.mTime + " s left");

        // Makes Application.platform report Android and the Java lookups return this package,
        // version code 3 and name 1.0.3, before getPackageInfo reads them.
        AndroidDevice.Install("com.example.blocks", 3, "1.0.3");
        user.getPackageInfo();
        Console.WriteLine("on " + Application.platform + ": package " + user.getPackageName() + ", version code " + user.getVersionCode() + ", version name " + user.getVersionName());
    }

    // The tool counts, and what the labels show
    static string Tools()
    {
        UserData data = UserData.GetInstance();
        // Counts in TOOLKIND order: time, bomb, cut colour, finger.
        return string.Join(" ", new[] { data.ToolTime, data.ToolBomb, data.ToolCutColor, data.ToolFinger })
            + " (labels " + string.Join(" ", sScene.mToolLabels.Select(l => l.text)) + ")";
    }

    static string Sounds()
    {
        List<string> playing = new List<string>();
        // Treats each child of the sound manager's object as a sound, which needs an AudioSource
        // on it, since t.audio is read directly.
        foreach (Transform t in sScene.mSound.transform)
            playing.Add(t.name + (t.audio.loop ? " looping" : " once") + (t.audio.mute ? " muted" : ""));
        return playing.Count == 0 ? "none" : string.Join(", ", playing);
    }

    static string Show(Vector3 v)
    {
        return "(" + v.x + ", " + v.y + ")";
    }
}
