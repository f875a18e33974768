/*
 * Global lazy singleton shared by the game's components: it holds references to the game, sound,
 * network, ad and share objects, the loaded text and level tables, and session state such as
 * scores and the current level. UI components add delegates to its lists, and the UpdateAll
 * methods call them to push changed money, tool or sign-in values onto labels. It also reads
 * package details from Android.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserManage
{
    //每日任务数据更新
    public UpdateTaskScreenDel gTaskDel;

    public int EntryGameTimes;//游戏进入次数

    static UserManage Instance;

    public CsvReader gStringClass;//字符串表格
    public CsvReader gComboClass;//连击数表格

    //网络数据
    public List<string> gStringList = new List<string>();//游戏文字表
    public int gCostReward;

    //游戏通用数据
    public List<int> gComboList = new List<int>();//combo

    public GameManage gGameManage;
    public bool gGameOver = false;//游戏结束
    public GameCenter gGameCenter;//排行榜
    //音效
    public SoundManage mSoundManage;
    public int CurScore;
    public int BestScore;
    public bool gSoundOff = false;
    public bool gIsBestScore;//是否是最好成绩
    public AdSDK adSDK;
    public NetController gNetController;
    public cn.sharesdk.unity3d.ShareSDK gShareSdk;

    public string securitykey;

    //平台sdk相关
    public bool LogoDisplay = true;
    int versionCode;
    private string packageName = string.Empty;
    private string versionName = string.Empty;
    public bool HandTool;//手锤使用状态
    public bool GetConfDataSucess = false;
    public bool BombTool;//炸弹使用的次数

    /// <summary>
    /// UpdataTool adds to UpdateToolDelegateList in Start and removes in OnDestroy; sign-in
    /// delegates are keyed by their GameObject.
    /// </summary>
    public List<UpdateMoneyDel> UpdateMoneyDelegateList = new List<UpdateMoneyDel>();
    public List<UpdateToolDel> UpdateToolDelegateList = new List<UpdateToolDel>();
    public Dictionary<GameObject, UpdateSignInDayDel> UpdateSignInDayDelegateDic = new Dictionary<GameObject, UpdateSignInDayDel>();

    //平台登陆
    public PLATFORM gPlatform;//平台类型
    public Hashtable gAuthInfo;
    public RankInfo gRankInfo;

    //闯关
    public int gCurLevel = 1;//当前闯关ID
    public CsvReader gLevelClass;//关卡数据
    public List<int> gLevelScoreList = new List<int>();
    public List<int> gLevelColorList = new List<int>();


    #region 教学关卡
    public bool TeachPlayFlag = false;
    public int TeachTouchTimes = 0;
    #endregion
    public static UserManage GetInstance()
    {
        if (Instance == null)
        {
            Instance = new UserManage();
        }
        return Instance;
    }

    public GameObject LoadGameObject(string name, Transform parent, Vector3 localpos, Vector3 localscale)
    {
        // A missing resource makes Instantiate fail with an exception.
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(name));
        obj.transform.parent = parent;
        obj.transform.localPosition = localpos;
        obj.transform.localScale = localscale;
        return obj;
    }

    public void ResetData()
    {
        // Also refreshes money, so the next line refreshes money a second time.
        UpdateAllToolNumberString();
        UpdateAllMoneyString();
        gGameOver = false;
        DailyTaskInfo.GetInstance().InitTaskPro();
        // Starts a daily-task request, so gNetController must be set before this runs.
        GetInstance().gNetController.GetDailyTask();
        // Best score is reloaded from PlayerPrefs only for the YOUKE platform.
        if (GetInstance().gPlatform == PLATFORM.YOUKE)
        {
            BestScore = PlayerPrefs.GetInt("BestScore", 0);
        }
        // Resets to 0, while the field starts at 1.
        gCurLevel = 0;
        CurScore = 0;
        HandTool = false;//手錘使用次數
        BombTool = false;//炸彈使用次數


    }

    public void UpdateAllSignDayData()
    {
        if (GetConfDataSucess)
        {
            // Runs nothing until GetConfDataSucess is true.
            foreach (KeyValuePair<GameObject, UpdateSignInDayDel> temp in UpdateSignInDayDelegateDic)
            {
                // Skips entries whose GameObject has been destroyed, since Unity reports destroyed
                // objects as null.
                if (temp.Key != null)
                {
                    temp.Value();
                }
            }
        }
    }
    public void UpdateAllToolNumberString()
    {
        foreach (UpdateToolDel temp in UpdateToolDelegateList)
        {
            if (temp != null)
            {
                temp();
            }
        }

        UpdateAllMoneyString();
    }

    public void UpdateAllMoneyString()
    {

        foreach (UpdateMoneyDel temp in UpdateMoneyDelegateList)
        {
            if (temp != null)
            {
                temp();
            }
        }

    }
    /// <summary>
    /// Searches depth-first in pre-order and returns the first match; root itself is never
    /// compared, and null means no match.
    /// </summary>
    public Transform FindChildWithName(Transform root, string name)
    {
        Transform result;
        // A child is compared before its own subtree, and its subtree before later siblings: for
        // children A (containing X) and X, A/X is found first.
        foreach (Transform tr in root)
        {
            if (tr.name == name)
                return tr;
            result = FindChildWithName(tr, name);
            if (result == null)
                continue;
            return result;
        }
        return null;
    }
    /// <summary>
    /// Reads the package name, versionCode and versionName through JNI from the current Android
    /// activity. On other platforms nothing changes, so versionCode stays 0 and both names stay
    /// empty.
    /// </summary>
    public void getPackageInfo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject pacakgeObj = jo.Call<AndroidJavaObject>("getPackageName");
            packageName = pacakgeObj.Call<string>("toString");

            AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");

            // The PackageInfo result supplies versionCode and versionName.
            int GET_SIGNATURES = pm.GetStatic<int>("GET_SIGNATURES");
            AndroidJavaObject pi = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES);

            versionCode = pi.Get<int>("versionCode");
            versionName = pi.Get<string>("versionName");
        }
    }

    /// <summary>
    /// Returns "0" until getPackageInfo has run on Android.
    /// </summary>
    public string getVersionCode()
    {
        return versionCode.ToString();
    }
    public string getVersionName()
    {
        return versionName;
    }
    public string getPackageName()
    {
        return packageName;
    }

}
