using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The saved data, the server's tables and UserManage, without a scene to play in
public class DataTests : SceneTest
{
    [Fact]
    public void DesRoundTripsWithTheKeyAndLeavesWhatItCantHandle()
    {
        string secret = Security.EncryptDES("score=120", "key12345 and more");
        Assert.NotEqual("score=120", secret);
        Assert.Equal("score=120", Security.DecryptDES(secret, "key12345"));
        Assert.Equal("not base64!", Security.DecryptDES("not base64!", "key12345"));
        Assert.Equal("score=120", Security.EncryptDES("score=120", "short"));
    }

    [Fact]
    public void UrlCodeEncodesAndDecodesUtf8()
    {
        Assert.Equal("%61%20%c3%a9", UrlCode.UrlEncode("a é"));
        Assert.Equal("6120c3a9", UrlCode.UrlEncode2("a é"));
        Assert.Equal("a é", UrlCode.UrlDecode("6120c3a9"));
    }

    [Fact]
    public void UserDataStartsANewDeviceAndSavesEachChange()
    {
        UserData data = UserData.GetInstance();
        data.ReadData();
        Assert.Equal(new[] { 50, 5, 5, 5, 5 }, new[] { data.Money, data.ToolTime, data.ToolBomb, data.ToolCutColor, data.ToolFinger });
        data.SetMoney(70);
        data.SetToolTime(1);
        data.SetToolBomb(2);
        data.SetToolCutColor(3);
        data.SetToolFinger(4);
        Assert.Equal(new[] { 70, 1, 2, 3, 4 }, new[] { "Money", "ToolTime", "ToolBomb", "ToolCutColor", "ToolFinger" }.Select(k => PlayerPrefs.GetInt(k, 0)));
    }

    [Fact]
    public void TeacherDataReadsItsStepsAndSignInDataClears()
    {
        PlayerPrefs.SetInt("BombTeachOver", 1);
        PlayerPrefs.SetInt("FingerTeachOver", 2);
        TeacherData teach = TeacherData.GetInstance();
        teach.InitData();
        Assert.Equal(new[] { 0, 1, 0, 0, 2 }, new[] { teach.PlayTeachOver, teach.BombTeachOver, teach.TimeTeachOver, teach.CutColorTeachOver, teach.FingerTeachOver });
        SingInData sign = SingInData.GetInstance();
        sign.SignInDayList.Add(new SignInDay(1, 2));
        sign.Days = 3;
        sign.Signed = 1;
        sign.ClearData();
        Assert.Empty(sign.SignInDayList);
        Assert.Equal(new[] { 0, 0, 31 }, new[] { sign.Days, sign.Signed, sign.DaysToUpdate });
    }

    [Fact]
    public void DailyTasksComeFromTheServerAndCountProgress()
    {
        NetController net = MakeNet(ServerUrl());
        DailyTaskInfo tasks = DailyTaskInfo.GetInstance();
        PlayerPrefs.SetString("missionDate", "2000-01-01");
        PlayerPrefs.SetInt("Task1Pro", 2);
        tasks.InitTaskPro();
        int shown = 0;
        UserManage.GetInstance().gTaskDel = () => shown++;
        net.GetDailyTask();
        UserManage.GetInstance().gTaskDel = null;
        Assert.Equal(1, shown);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("missionDate", ""));
        Assert.Equal(new[] { "1_1", "1_2", "3_1" }, tasks.DaliyTaskDic.Values.Select(t => t.Type));
        Assert.Equal(3, tasks.DaliyTaskDic[1].TaskNum);

        tasks.AddProgress(1, 1);
        tasks.AddProgress(1, 3);
        Assert.Equal(new[] { 2, 0, 1 }, new[] { tasks.Task1Pro, tasks.Task2Pro, tasks.Task3Pro });
        tasks.AddProgress(1, 3);
        Assert.Equal(new[] { 3, 0, 1 }, new[] { tasks.Task1Pro, tasks.Task2Pro, tasks.Task3Pro });
        Assert.Equal(new[] { 0, 0, 1 }, new[] { tasks.Task1CanGive, tasks.Task2CanGive, tasks.Task3CanGive });
        tasks.AddProgress(1, 1);
        Assert.Equal(1, tasks.Task1CanGive);

        tasks.InitTaskPro();
        net.GetDailyTask();
        Assert.Equal(3, tasks.Task1Pro);
        Assert.Equal(1, PlayerPrefs.GetInt("Task3CanGive", 0));
    }

    [Fact]
    public void TextsComeFromTheServerAndTranslateShowsThem()
    {
        MakeNet(ServerUrl());
        Assert.Equal(new[] { "Text 0", "Text 1", "Tap the button", "Tap a block" }, UserManage.GetInstance().gStringList);
        GameObject go = Make("Label");
        go.SetActive(false);
        UILabel label = go.AddComponent<UILabel>();
        Translate translate = go.AddComponent<Translate>();
        translate.TranslateIndex = 2;
        go.SetActive(true);
        Assert.Equal("Tap the button", label.text);
        translate.SetIndex(3);
        Assert.Equal("Tap a block", label.text);
    }

    [Fact]
    public void AFailedDownloadChangesNothing()
    {
        MakeNet(ServerUrl()).GetDailyTask();
        DailyTaskInfo.GetInstance().TimeStr = "2000-01-01";
        DailyTaskInfo.GetInstance().Task1Pro = 2;
        MakeNet(ServerUrl() + "missing/").GetDailyTask();
        Assert.Equal(4, UserManage.GetInstance().gStringList.Count);
        Assert.Equal(3, DailyTaskInfo.GetInstance().DaliyTaskDic.Count);
        Assert.Equal(2, DailyTaskInfo.GetInstance().Task1Pro);
    }

    [Fact]
    public void ResetDataRefreshesLabelsAndStartsAGame()
    {
        MakeNet(ServerUrl());
        UserManage user = UserManage.GetInstance();
        int refreshed = 0;
        UpdateMoneyDel money = () => refreshed++;
        user.UpdateMoneyDelegateList.Add(money);
        PlayerPrefs.SetInt("BestScore", 900);
        user.gGameOver = true;
        user.CurScore = 5;
        user.HandTool = true;
        user.BombTool = true;
        DailyTaskInfo.GetInstance().DaliyTaskDic.Clear();
        user.ResetData();
        user.UpdateMoneyDelegateList.Remove(money);
        Assert.Equal(2, refreshed);
        Assert.False(user.gGameOver || user.HandTool || user.BombTool);
        Assert.Equal(new[] { 900, 0, 0 }, new[] { user.BestScore, user.CurScore, user.gCurLevel });
        Assert.Equal(3, DailyTaskInfo.GetInstance().DaliyTaskDic.Count);
    }

    [Fact]
    public void SignInDaysUpdateOnceConfiguredAndNeverForADestroyedKey()
    {
        UserManage user = UserManage.GetInstance();
        int updates = 0;
        GameObject gone = Make("Gone");
        user.UpdateSignInDayDelegateDic[Make("Day")] = () => updates++;
        user.UpdateSignInDayDelegateDic[gone] = () => updates += 100;
        GameObject.Destroy(gone);
        user.GetConfDataSucess = false;
        user.UpdateAllSignDayData();
        Assert.Equal(0, updates);
        MakeNet(ServerUrl());
        user.UpdateAllSignDayData();
        user.UpdateSignInDayDelegateDic.Clear();
        Assert.Equal(1, updates);
    }

    [Fact]
    public void FindsAGrandchildAndLoadsAPrefab()
    {
        UserManage user = UserManage.GetInstance();
        GameObject root = Make("Root");
        GameObject child = Make("Child", root.transform);
        Make("Other", root.transform);
        GameObject grandchild = Make("Grandchild", child.transform);
        Assert.Same(grandchild.transform, user.FindChildWithName(root.transform, "Grandchild"));
        Assert.Null(user.FindChildWithName(root.transform, "None"));

        GameObject prefab = new GameObject("Block");
        Engine.PutResource("Block", prefab);
        prefab.tag = "Player";
        GameObject block = user.LoadGameObject("Block", root.transform, new Vector3(85, -170, 0), new Vector3(2, 2, 1));
        Assert.Same(root.transform, block.transform.parent);
        Assert.Equal(new[] { 85f, -170f, 2f }, new[] { block.transform.localPosition.x, block.transform.localPosition.y, block.transform.localScale.x });
        Assert.Equal("Player", block.tag);
        Assert.Null(GameObject.Find("Block"));
    }

    [Fact]
    public void PackageInfoComesFromTheAndroidDeviceOnly()
    {
        UserManage user = UserManage.GetInstance();
        user.getPackageInfo();
        Assert.Equal(new[] { "", "0", "" }, new[] { user.getPackageName(), user.getVersionCode(), user.getVersionName() });
        AndroidDevice.Install("com.example.blocks", 12, "1.2.0");
        try
        {
            user.getPackageInfo();
        }
        finally
        {
            AndroidDevice.Install(null, 0, null);
        }
        Assert.Equal(new[] { "com.example.blocks", "12", "1.2.0" }, new[] { user.getPackageName(), user.getVersionCode(), user.getVersionName() });
    }
}
