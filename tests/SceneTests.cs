using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts in a scene, run frame by frame as the engine runs them
public class SceneTests : SceneTest
{
    [Fact]
    public void SoundsPlayStopMuteAndKeepToTheLimit()
    {
        Engine.PutResource("Sounds/bg", new AudioClip());
        Engine.PutResource("Sounds/hit", new AudioClip());
        GameObject source = Make("Source");
        source.AddComponent<AudioSource>();
        GameObject sounds = Make("Sounds");
        SoundManage manage = sounds.AddComponent<SoundManage>();
        manage.source = source;
        Engine.RunFrame(0);
        Assert.Same(manage, UserManage.GetInstance().mSoundManage);

        manage.PlayBgSound("bg");
        manage.PlaySound(0.5f, "hit");
        manage.PlaySound(1, "none");
        manage.PlayBgSound("none");
        Assert.Equal(2, sounds.transform.childCount);
        AudioSource bg = sounds.transform.FindChild("bg").audio;
        AudioSource hit = sounds.transform.GetChild(1).audio;
        Assert.True(bg.loop && bg.isPlaying && hit.isPlaying && !hit.loop);
        manage.SoundOn(false);
        Assert.True(source.audio.mute && bg.mute && hit.mute);
        manage.SoundOn(true);
        Assert.False(source.audio.mute || bg.mute || hit.mute);

        Engine.RunFrame(0.1f);
        Engine.RunFrame(0.4f);
        Assert.Equal(2, sounds.transform.childCount);
        Engine.RunFrame(0.1f);
        Assert.Equal(1, sounds.transform.childCount);
        manage.StopBgSound("bg");
        Assert.Equal(0, sounds.transform.childCount);
        for (int i = 0; i < 15; i++)
            manage.PlaySound(1, "hit");
        Assert.Equal(11, sounds.transform.childCount);
    }

    [Fact]
    public void ToolButtonSpendsOneAndEveryLabelFollows()
    {
        UserData data = UserData.GetInstance();
        data.SetToolTime(1);
        data.SetToolBomb(2);
        data.SetToolCutColor(3);
        data.SetToolFinger(4);
        UILabel[] labels = new[] { TOOLKIND.TIME, TOOLKIND.BOMB, TOOLKIND.CUTCOLOR, TOOLKIND.FINGER }.Select(MakeToolLabel).ToArray();
        MakeCamera();
        MakeBox("BombButton", null, 100, -100).AddComponent<ButtonController>().ToolKind = TOOLKIND.BOMB;
        Engine.RunFrame(0);
        Assert.Equal(new[] { "1", "2", "3", "4" }, labels.Select(l => l.text));

        Engine.RunFrame(0, new Vector3(100, -100, 0));
        Assert.Equal(1, PlayerPrefs.GetInt("ToolBomb", 0));
        Assert.Equal(new[] { "1", "1", "3", "4" }, labels.Select(l => l.text));
        Engine.RunFrame(0, new Vector3(100, -100, 0));
        Engine.RunFrame(0, new Vector3(100, -100, 0));
        Assert.Equal(0, data.ToolBomb);
        Assert.Equal("0", labels[1].text);

        GameObject.Destroy(labels[0].gameObject);
        data.SetToolTime(9);
        UserManage.GetInstance().UpdateAllToolNumberString();
        Assert.Equal("1", labels[0].text);
    }

    [Fact]
    public void TutorialPointsAtTheButtonAndPausesTheGame()
    {
        MakeNet(ServerUrl());
        GameObject root = Make("UI Root");
        GameManage game = MakeGame(root.transform, 60);
        MakeCamera();
        GameObject button = MakeBox("TimeButton", root.transform, 100, -100);
        button.AddComponent<ButtonController>().ToolKind = TOOLKIND.TIME;
        PutTeacherPrefab();
        Engine.RunFrame(0);
        TeacherManage teach = TeacherManage.GetInstance();
        teach.CreateTeacher();
        teach.CreateTeacher();
        Assert.Equal(2, root.transform.childCount);
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        Assert.True(game.GetLevelState());
        Assert.Equal(60, game.mTime);

        Transform teacher = root.transform.GetChild(1);
        Transform box = teacher.FindChild("Box");
        teach.SetHandPos(new Vector3(100, -900, 0));
        Assert.Equal(new[] { 382f, -650f }, new[] { box.localPosition.x, box.localPosition.y });
        teach.SetHandPos(new Vector3(500, -300, 0));
        Assert.Equal(new[] { 500f, -550f }, new[] { box.localPosition.x, box.localPosition.y });
        Assert.Equal(new[] { 450f, -380f }, new[] { teacher.FindChild("Hand").localPosition.x, teacher.FindChild("Hand").localPosition.y });
        teach.SetHelpStr(2);
        Assert.Equal("Tap the button", box.GetChild(0).GetComponent<UILabel>().text);

        teach.SetTouchObj(button);
        Engine.RunFrame(0, new Vector3(100, -100, 0));
        Assert.Equal(4, UserData.GetInstance().ToolTime);
        Assert.Equal(1, root.transform.childCount);
        Assert.False(game.GetLevelState());
        Engine.RunFrame(1);
        Assert.Equal(59, game.mTime);

        teach.CreateTeacher();
        teach.AddDisplayObj(button);
        teach.SetTouchObj(button);
        Transform widget = root.transform.GetChild(1);
        Assert.Equal(4, widget.childCount);
        teach.ClearTeacher();
        Assert.Equal(2, widget.childCount);
        teach.DelTeacher();
    }

    [Fact]
    public void TouchOnABlockGivesItsCellWhileTheGameRuns()
    {
        GameObject root = Make("UI Root");
        GameManage game = MakeGame(root.transform, 2);
        game.mXOffset = -300;
        game.mYOffset = 300;
        MakeCamera();
        Make("Touch").AddComponent<TouchPos>();
        MakeBox("Block", root.transform, -120, 205).tag = "Player";
        MakeBox("Other", root.transform, 200, 205);
        Engine.RunFrame(0);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Engine.RunFrame(0, new Vector3(-120, 205, 0));
            Engine.RunFrame(0, new Vector3(200, 205, 0));
            game.CancelInvoke();
            Engine.RunFrame(0, new Vector3(-120, 205, 0));
            game.StartRepeating();
            Engine.RunFrame(1);
            Engine.RunFrame(1);
            Assert.True(UserManage.GetInstance().gGameOver);
            Engine.RunFrame(0, new Vector3(-120, 205, 0));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("map pos: 2,1" + Environment.NewLine, log.ToString());
    }
}
