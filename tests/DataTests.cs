/*
 * Tests the saved player data, the tutorial and sign-in records, the daily tasks and texts fetched
 * from the test server, and the helpers on UserManage. Values are kept in PlayerPrefs, which the
 * shared base clears after each test, so each test starts from a new device.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The saved data, the server's tables and UserManage
public class DataTests : SceneTest
{
    [Fact]
    public void UserDataStartsANewDeviceAndSavesEachChange()
    {
        UserData data = UserData.GetInstance();
        data.ReadData();
        // A device with nothing saved starts with 50 money and 5 of each tool.
        Assert.Equal(new[] { 50, 5, 5, 5, 5 }, new[] { data.Money, data.ToolTime, data.ToolBomb, data.ToolCutColor, data.ToolFinger });
        data.SetMoney(70);
        data.SetToolTime(1);
        data.SetToolBomb(2);
        data.SetToolCutColor(3);
        data.SetToolFinger(4);
        // Each setter writes through at once to the PlayerPrefs key that matches its field.
        Assert.Equal(new[] { 70, 1, 2, 3, 4 }, new[] { "Money", "ToolTime", "ToolBomb", "ToolCutColor", "ToolFinger" }.Select(k => PlayerPrefs.GetInt(k, 0)));
    }

    [Fact]
    public void TeacherDataReadsItsStepsAndSignInDataClears()
    {
        PlayerPrefs.SetInt("BombTeachOver", 1);
        PlayerPrefs.SetInt("FingerTeachOver", 2);
        TeacherData teach = TeacherData.GetInstance();
        teach.InitData();
        // InitData reads each tutorial step from PlayerPrefs, and steps that were never saved read
        // as 0.
        Assert.Equal(new[] { 0, 1, 0, 0, 2 }, new[] { teach.PlayTeachOver, teach.BombTeachOver, teach.TimeTeachOver, teach.CutColorTeachOver, teach.FingerTeachOver });
        SingInData sign = SingInData.GetInstance();
        sign.SignInDayList.Add(new SignInDay(1, 2));
        sign.Days = 3;
        sign.Signed = 1;
        sign.ClearData();
        Assert.Empty(sign.SignInDayList);
        // ClearData empties the day list and zeroes both counters, but it sets DaysToUpdate to 31
        // rather than 0.
        Assert.Equal(new[] { 0, 0, 31 }, new[] { sign.Days, sign.Signed, sign.DaysToUpdate });
    }

    [Fact]
    public void DailyTasksComeFromTheServerAndCountProgress()
    {
        DailyTaskInfo tasks = DailyTaskInfo.GetInstance();
        // A stored date from an earlier day together with saved progress sets up the fetch below
        // to start a new day.
        PlayerPrefs.SetString("missionDate", "2000-01-01");
        PlayerPrefs.SetInt("Task1Pro", 2);
        tasks.InitTaskPro();
        int shown = 0;
        // gTaskDel is called once for each daily task download that succeeds.
        mUser.gTaskDel = () => shown++;
        mUser.gNetController.GetDailyTask();
        mUser.gTaskDel = null;
        Assert.Equal(1, shown);
        // The download stamps today's date, so a second fetch on the same day keeps the saved
        // progress.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("missionDate", ""));
        // The server gives three tasks, and the first needs 3 steps.
        Assert.Equal(new[] { "1_1", "1_2", "3_1" }, tasks.DaliyTaskDic.Values.Select(t => t.Type));
        Assert.Equal(3, tasks.DaliyTaskDic[1].TaskNum);

        tasks.AddProgress(1, 1);
        tasks.AddProgress(1, 3);
        // After these two calls task 1 is at 2 of its 3 steps, and task 3 has reached its goal and
        // can be given.
        Assert.Equal(new[] { 2, 0, 1 }, new[] { tasks.Task1Pro, tasks.Task2Pro, tasks.Task3Pro });
        Assert.Equal(new[] { 0, 0, 1 }, new[] { tasks.Task1CanGive, tasks.Task2CanGive, tasks.Task3CanGive });
        tasks.AddProgress(1, 3);
        // This call brings task 1 to its TaskNum of 3 and marks it as ready to give.
        Assert.Equal(new[] { 3, 0, 1 }, new[] { tasks.Task1Pro, tasks.Task2Pro, tasks.Task3Pro });
        Assert.Equal(new[] { 1, 0, 1 }, new[] { tasks.Task1CanGive, tasks.Task2CanGive, tasks.Task3CanGive });
        tasks.Task1CanGive = 2;
        // A CanGive value of 2 is left as it is by further progress.
        tasks.AddProgress(1, 1);
        Assert.Equal(2, tasks.Task1CanGive);

        tasks.InitTaskPro();
        mUser.gNetController.GetDailyTask();
        // The date is now today, so reloading keeps task 1's progress and task 3's ready state
        // from PlayerPrefs.
        Assert.Equal(3, tasks.Task1Pro);
        Assert.Equal(1, PlayerPrefs.GetInt("Task3CanGive", 0));
    }

    [Fact]
    public void TextsComeFromTheServerAndTranslateShowsThem()
    {
        Assert.Equal(new[] { "Text 0", "Text 1", "Tap the button", "Tap a block" }, mUser.gStringList);
        Assert.Equal("Text 1", mScene.mText.text);
        // SetIndex looks up gStringList, so index 3 shows the fourth server text.
        mScene.mText.GetComponent<Translate>().SetIndex(3);
        Assert.Equal("Tap a block", mScene.mText.text);
    }

    [Fact]
    public void AFailedDownloadChangesNothing()
    {
        mUser.gNetController.GetDailyTask();
        DailyTaskInfo.GetInstance().TimeStr = "2000-01-01";
        DailyTaskInfo.GetInstance().Task1Pro = 2;
        // A controller pointed at a path that is missing fails to download, and it leaves the
        // strings, the task table and the progress as they were, even though the stored date is
        // old.
        mScene.MakeNet(GameScene.ServerUrl() + "missing/").GetDailyTask();
        Assert.Equal(4, mUser.gStringList.Count);
        Assert.Equal(3, DailyTaskInfo.GetInstance().DaliyTaskDic.Count);
        Assert.Equal(2, DailyTaskInfo.GetInstance().Task1Pro);
    }

    [Fact]
    public void ResetDataRefreshesLabelsAndStartsAGame()
    {
        // One frame lets the scene scripts start before ResetData runs.
        Engine.RunFrame(0);
        int refreshed = 0;
        UpdateMoneyDel money = () => refreshed++;
        mUser.UpdateMoneyDelegateList.Add(money);
        UserData.GetInstance().SetToolTime(3);
        PlayerPrefs.SetInt("BestScore", 900);
        mUser.gGameOver = true;
        mUser.CurScore = 5;
        mUser.HandTool = true;
        mUser.BombTool = true;
        DailyTaskInfo.GetInstance().DaliyTaskDic.Clear();
        mUser.ResetData();
        mUser.UpdateMoneyDelegateList.Remove(money);
        // One ResetData ran the money delegate twice.
        Assert.Equal(2, refreshed);
        Assert.Equal("3", mScene.mToolLabels[0].text);
        Assert.False(mUser.gGameOver || mUser.HandTool || mUser.BombTool);
        // BestScore is read back from PlayerPrefs, while the score and the level go to 0.
        Assert.Equal(new[] { 900, 0, 0 }, new[] { mUser.BestScore, mUser.CurScore, mUser.gCurLevel });
        // The empty task table is fetched again.
        Assert.Equal(3, DailyTaskInfo.GetInstance().DaliyTaskDic.Count);
    }

    [Fact]
    public void SignInDaysUpdateOnceConfiguredAndNeverForADestroyedKey()
    {
        int updates = 0;
        GameObject gone = mScene.Make("Gone");
        mUser.UpdateSignInDayDelegateDic[mScene.Make("Day")] = () => updates++;
        mUser.UpdateSignInDayDelegateDic[gone] = () => updates += 100;
        GameObject.Destroy(gone);
        mUser.GetConfDataSucess = false;
        // Nothing runs while the server config has not loaded.
        mUser.UpdateAllSignDayData();
        Assert.Equal(0, updates);
        // Making a controller for the working server loads the config, so the next call runs the
        // delegate of the live key once and passes over the destroyed one.
        mScene.MakeNet(GameScene.ServerUrl());
        mUser.UpdateAllSignDayData();
        mUser.UpdateSignInDayDelegateDic.Clear();
        Assert.Equal(1, updates);
    }

    [Fact]
    public void FindsAGrandchildAndLoadsAPrefab()
    {
        Transform root = mScene.mUIRoot.transform;
        Assert.Same(mScene.mText.transform, mUser.FindChildWithName(root, "Text"));
        GameObject grandchild = mScene.Make("Grandchild", mScene.mToolButton.transform);
        // The search goes below direct children, and it returns null when no match exists.
        Assert.Same(grandchild.transform, mUser.FindChildWithName(root, "Grandchild"));
        Assert.Null(mUser.FindChildWithName(root, "None"));

        GameObject prefab = new GameObject("Star");
        Engine.PutResource("Star", prefab);
        // The tag is set after the prefab is registered and still shows on the instance.
        prefab.tag = "Player";
        GameObject star = mUser.LoadGameObject("Star", root, new Vector3(85, -170, 0), new Vector3(2, 2, 1));
        Assert.Same(root, star.transform.parent);
        Assert.Equal(new[] { 85f, -170f, 2f }, new[] { star.transform.localPosition.x, star.transform.localPosition.y, star.transform.localScale.x });
        Assert.Equal("Player", star.tag);
        Assert.Null(GameObject.Find("Star"));
    }

    [Fact]
    public void PackageInfoComesFromTheAndroidDeviceOnly()
    {
        mUser.getPackageInfo();
        // With no Android device the package info reads as an empty name, "0" and an empty
        // version.
        Assert.Equal(new[] { "", "0", "" }, new[] { mUser.getPackageName(), mUser.getVersionCode(), mUser.getVersionName() });
        AndroidDevice.Install("com.example.blocks", 12, "1.2.0");
        try
        {
            mUser.getPackageInfo();
        }
        finally
        {
            // The device is removed in finally so that later tests see no package.
            AndroidDevice.Install(null, 0, null);
        }
        Assert.Equal(new[] { "com.example.blocks", "12", "1.2.0" }, new[] { mUser.getPackageName(), mUser.getVersionCode(), mUser.getVersionName() });
    }
}
