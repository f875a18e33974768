/*
 * Runs the scene scripts frame by frame to check sounds, the tool button and its labels, the
 * tutorial overlay, and touches on blocks. Engine.RunFrame advances time, and when given a
 * position it also sends a touch there, which lets a test follow the timers and the touch handling
 * one step at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts in the scene, run frame by frame as the engine runs them
public class SceneTests : SceneTest
{
    [Fact]
    public void SoundsPlayStopMuteAndKeepToTheLimit()
    {
        SoundManage sound = mScene.mSound;
        Transform playing = sound.transform;
        Assert.Same(sound, mUser.mSoundManage);
        sound.PlayBgSound("bg");
        sound.PlaySound(0.5f, "hit");
        sound.PlaySound(1, "none");
        sound.PlayBgSound("none");
        // Each clip that plays becomes a child of the SoundManage transform, and the unknown name
        // "none" adds nothing for either call.
        Assert.Equal(2, playing.childCount);
        AudioSource bg = playing.FindChild("bg").audio;
        AudioSource hit = playing.GetChild(1).audio;
        Assert.True(bg.loop && bg.isPlaying && hit.isPlaying && !hit.loop);
        sound.SoundOn(false);
        // SoundOn(false) mutes the manager's own source and each playing child.
        Assert.True(sound.source.audio.mute && bg.mute && hit.mute);
        sound.SoundOn(true);
        Assert.False(sound.source.audio.mute || bg.mute || hit.mute);

        Engine.RunFrame(0.1f);
        Engine.RunFrame(0.4f);
        // The one-shot hit is still there after 0.5 seconds of frames and is gone after 0.6.
        Assert.Equal(2, playing.childCount);
        Engine.RunFrame(0.1f);
        Assert.Equal(1, playing.childCount);
        sound.StopBgSound("bg");
        // StopBgSound removes the looping child.
        Assert.Equal(0, playing.childCount);
        for (int i = 0; i < 15; i++)
            sound.PlaySound(1, "hit");
        // Fifteen requests leave eleven children, so the number of sounds is capped.
        Assert.Equal(11, playing.childCount);
    }

    [Fact]
    public void ToolButtonSpendsOneAndEveryLabelFollows()
    {
        UserData data = UserData.GetInstance();
        data.SetToolTime(2);
        data.SetToolBomb(3);
        data.SetToolFinger(4);
        Engine.RunFrame(0);
        // The labels follow the tools in the order time, bomb, cut color and finger, and cut color
        // keeps its default of 5.
        Assert.Equal(new[] { "2", "3", "5", "4" }, mScene.mToolLabels.Select(l => l.text));

        Vector3 button = mScene.mToolButton.transform.localPosition;
        // A touch on the button spends one time tool and updates both the saved value and the
        // label.
        Engine.RunFrame(0, button);
        Assert.Equal(1, PlayerPrefs.GetInt("ToolTime", 0));
        Assert.Equal(new[] { "1", "3", "5", "4" }, mScene.mToolLabels.Select(l => l.text));
        Engine.RunFrame(0, button);
        Engine.RunFrame(0, button);
        // The third touch at zero leaves the count at 0.
        Assert.Equal(0, data.ToolTime);
        Assert.Equal("0", mScene.mToolLabels[0].text);

        GameObject.Destroy(mScene.mToolLabels[1].gameObject);
        data.SetToolBomb(9);
        mUser.UpdateAllToolNumberString();
        // The update passes over the destroyed label, which keeps its old text.
        Assert.Equal("3", mScene.mToolLabels[1].text);
    }

    [Fact]
    public void TutorialPointsAtTheButtonAndPausesTheGame()
    {
        GameManage game = mScene.mGame;
        Transform root = mScene.mUIRoot.transform;
        Engine.RunFrame(0);
        TeacherManage teach = TeacherManage.GetInstance();
        teach.CreateTeacher();
        teach.CreateTeacher();
        Transform teacher = root.FindChild("Teacher(Clone)");
        // A second CreateTeacher adds no second overlay.
        Assert.Single(root.Cast<Transform>(), t => t.name == "Teacher(Clone)");
        Engine.RunFrame(1);
        Engine.RunFrame(1);
        Assert.True(game.GetLevelState());
        // While the tutorial shows, the level state reads true and the timer stays at 60.
        Assert.Equal(60, game.mTime);

        Transform box = teacher.FindChild("Box");
        teach.SetHandPos(new Vector3(100, -900, 0));
        // The box sits 250 from the hand point: for the low point at -900 it moves 250 above, to
        // -650, and x is pulled in to 382.
        Assert.Equal(new[] { 382f, -650f }, new[] { box.localPosition.x, box.localPosition.y });
        teach.SetHandPos(new Vector3(500, -300, 0));
        Assert.Equal(new[] { 500f, -550f }, new[] { box.localPosition.x, box.localPosition.y });
        // The hand is drawn 50 left of and 80 below the point.
        Assert.Equal(new[] { 450f, -380f }, new[] { teacher.FindChild("Hand").localPosition.x, teacher.FindChild("Hand").localPosition.y });
        teach.SetHelpStr(2);
        // SetHelpStr(2) puts gStringList[2] into the box label.
        Assert.Equal("Tap the button", box.GetChild(0).GetComponent<UILabel>().text);

        teach.SetTouchObj(mScene.mToolButton);
        Engine.RunFrame(0, mScene.mToolButton.transform.localPosition);
        // Touching the set object uses a tool, which takes ToolTime from 5 to 4, and it closes the
        // tutorial and lets the timer run again.
        Assert.Equal(4, UserData.GetInstance().ToolTime);
        Assert.Null(root.FindChild("Teacher(Clone)"));
        Assert.False(game.GetLevelState());
        Engine.RunFrame(1);
        Assert.Equal(59, game.mTime);

        teach.CreateTeacher();
        teach.AddDisplayObj(mScene.mToolButton);
        teach.SetTouchObj(mScene.mToolButton);
        teacher = root.FindChild("Teacher(Clone)");
        Assert.Equal(4, teacher.childCount);
        teach.ClearTeacher();
        // AddDisplayObj and SetTouchObj each add a child, and ClearTeacher removes both.
        Assert.Equal(2, teacher.childCount);
        teach.DelTeacher();
    }

    [Fact]
    public void TouchOnABlockGivesItsCellWhileTheGameRuns()
    {
        GameManage game = mScene.mGame;
        game.mTime = 2;
        Engine.RunFrame(0);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Engine.RunFrame(0, mScene.Cell(2, 1));
            Engine.RunFrame(0, mScene.mToolButton.transform.localPosition);
            game.CancelInvoke();
            // With the repeating timer cancelled, this touch on a block is not logged.
            Engine.RunFrame(0, mScene.Cell(3, 4));
            game.StartRepeating();
            Engine.RunFrame(1);
            Engine.RunFrame(1);
            // Two one-second frames take mTime from 2 to 0 and end the game.
            Assert.True(mUser.gGameOver);
            Engine.RunFrame(0, mScene.Cell(3, 4));
        }
        finally
        {
            Console.SetOut(console);
        }
        // Only the first touch on a block printed its cell, because the button touch and the
        // touches made while stopped or after game over printed nothing.
        Assert.Equal("map pos: 2,1" + Environment.NewLine, log.ToString());
    }
}
