/*
 * Holds the game's saved data: daily tasks, sign-in gifts, a stored level state, tutorial flags,
 * and the player's money and tool counts. Most classes are lazy singletons, and most values are
 * loaded from and written back to PlayerPrefs under fixed key names. DailyTaskInfo.AddProgress
 * matches tasks to events by digits inside each task's Type string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DailyTask
{
    public DailyTask(string mTaskStr, string mType, int mTaskNum, int mReward,int mRewardNum)
    {
        TaskStr = mTaskStr;
        Type = mType;
        TaskNum = mTaskNum;
        Reward = mReward;
        RewardNum = mRewardNum;
    }

    public string TaskStr;
    /// <summary>
    /// AddProgress parses the first and last characters of this string as single digits.
    /// </summary>
    public string Type;
    public int TaskNum;
    public int Reward;
    public int RewardNum;
}

public class DailyTaskInfo 
{
     private static DailyTaskInfo instance;
     //存储当前日期
     public string TimeStr;
     //任务进度
     public int Task3Pro;
     public int Task2Pro;
     public int Task1Pro;
     public int Task1CanGive; //为0是不可以领取 1是已经可以领取 2是已经领取
     public int Task2CanGive;
     public int Task3CanGive;
     //任务说明, 任务的类型，任务的数量，奖励和奖励数
     public Dictionary<int,DailyTask> DaliyTaskDic = new Dictionary<int, DailyTask>();
     public static DailyTaskInfo GetInstance()
     {
         if (instance == null)
         {
             instance = new DailyTaskInfo();
         }
         return instance;

     }

    public void InitTaskPro()
    {
        TimeStr = PlayerPrefs.GetString("missionDate",string.Empty);
        Task3Pro = PlayerPrefs.GetInt("Task3Pro", 0);
        Task2Pro = PlayerPrefs.GetInt("Task2Pro", 0);
        Task1Pro = PlayerPrefs.GetInt("Task1Pro", 0);
        Task1CanGive = PlayerPrefs.GetInt("Task1CanGive", 0);
        Task2CanGive = PlayerPrefs.GetInt("Task2CanGive", 0);
        Task3CanGive = PlayerPrefs.GetInt("Task3CanGive", 0);


    }
    /// <summary>
    /// 索引
    /// </summary>
    /// <param name="index">具体是哪一关</param>
    /// <param name="type">消除数量</param>
    public void AddProgress(int index,int type)
    {
        // For each task whose Type ends with the digit `index`, progress rises by one, capped at
        // TaskNum, and CanGive goes from 0 to 1 on reaching it. Tasks whose Type starts with 3
        // count only when type is 3: Type "3…2" counts a call (2,3) but skips (2,1). Only keys 1
        // to 3 have progress.
        foreach (KeyValuePair<int, DailyTask> temp in DaliyTaskDic)
        {
            if (int.Parse(temp.Value.Type.Substring(temp.Value.Type.Length - 1, 1)) == index)
            {
                if (type != 3 && int.Parse(temp.Value.Type.Substring(0,1)) == 3)
                {//3是星星
                    continue;
                }
                else
                {
                    if (temp.Key == 1)
                    {
                        if (Task1Pro < temp.Value.TaskNum)
                        {
                            Task1Pro++;
                            PlayerPrefs.SetInt("Task1Pro", Task1Pro);

                        }
                        // Only a state of 0 becomes 1, so a task already marked 2 is not reopened.
                        if (Task1Pro >= temp.Value.TaskNum && Task1CanGive == 0)
                        {
                            Task1CanGive = 1;
                            PlayerPrefs.SetInt("Task1CanGive", 1);
                        }
                        
                    }
                    if (temp.Key == 2)
                    {
                        if (Task2Pro < temp.Value.TaskNum)
                        {
                            Task2Pro++;
                            PlayerPrefs.SetInt("Task2Pro", Task2Pro);
                        }
                        if (Task2Pro >= temp.Value.TaskNum && Task2CanGive == 0)
                        {
                            Task2CanGive = 1;
                            PlayerPrefs.SetInt("Task2CanGive", 1);
                        }
                        
                    }
                    if (temp.Key == 3)
                    {
                        if (Task3Pro < temp.Value.TaskNum)
                        {
                            Task3Pro++;
                            PlayerPrefs.SetInt("Task3Pro", Task3Pro);
                        }
                        if (Task3Pro >= temp.Value.TaskNum && Task3CanGive == 0)
                        {
                            Task3CanGive = 1;
                            PlayerPrefs.SetInt("Task3CanGive", 1);
                            
                        }
                        
                    }
                }
                
               
            }
        }

        
    }
    /// <summary>
    /// Also empties the task dictionary; TimeStr is left as it was.
    /// </summary>
    public void ResetTaskPro()
    {
        Task3Pro = 0;
        Task2Pro = 0;
        Task1Pro = 0;
        DaliyTaskDic.Clear();
        PlayerPrefs.SetInt("Task3Pro", 0);
        PlayerPrefs.SetInt("Task2Pro", 0);
        PlayerPrefs.SetInt("Task1Pro", 0);
        Task1CanGive = 0;
        Task2CanGive = 0;
        Task3CanGive = 0;
        PlayerPrefs.SetInt("Task3CanGive", 0);
        PlayerPrefs.SetInt("Task2CanGive", 0);
        PlayerPrefs.SetInt("Task1CanGive", 0);
    }
}

public class RankInfo
{
    public string userID;
    public string platform;
    public string gameName;
    public string nickName;
    public string pictureUrl;

    public RankInfo(string userID, string platform, string gameName, string nickName, string pictureUrl)
    {
        this.userID = userID;
        this.platform = platform;
        this.gameName = gameName;
        this.nickName = nickName;
        this.pictureUrl = pictureUrl;
    }
}
public class SignInDay
{
    public SignInDay(int type, int num)
    {
        ToolType = type;
        Number = num;
    }

    public int ToolType;
    public int Number;
}
/// <summary>
/// Sign-in state; ClearData resets it.
/// </summary>
public class SingInData
{
    private static SingInData Instance;

    public int Days;
    public int Signed; //当前签到是否得到了礼品
    public int DaysToUpdate;
    public List<SignInDay> SignInDayList = new List<SignInDay>();

    public static SingInData GetInstance()
    {
        if (Instance == null)
        {
            Instance = new SingInData();
        }
        return Instance;
    }

    public void ClearData()
    {
        SignInDayList.Clear();
        Days = 0;
        Signed = 0;
        // Reset sets this to 31, not 0.
        DaysToUpdate = 31;
    }
}

public class StoreData//通关模式
{
    private static StoreData Instance;
    public bool HasData;
    /// <summary>
    /// Level grid of 11 by 20 cells; nothing here saves it to PlayerPrefs.
    /// </summary>
    public int[,] MapDateStore = new int[11,20];
    public float time;
    public int score;
    public int level;
    public static StoreData GetInstance()
    {
        if (Instance == null)
        {
            Instance = new StoreData();
        }
        return Instance;
    }
}

public class TeacherData
{
    //是否需要教学 0老师出现 1已经教过 2老师退出
    public int PlayTeachOver;
    public int BombTeachOver;
    public int TimeTeachOver;
    public int CutColorTeachOver;
    public int FingerTeachOver;
    /// <summary>
    /// Each flag defaults to 0 when no value is saved, which the comment above reads as the teacher
    /// still due.
    /// </summary>
    public void InitData()
    {
        PlayTeachOver = PlayerPrefs.GetInt("PlayTeachOver", 0);
        BombTeachOver = PlayerPrefs.GetInt("BombTeachOver", 0);
        TimeTeachOver = PlayerPrefs.GetInt("TimeTeachOver", 0);
        CutColorTeachOver = PlayerPrefs.GetInt("CutColorTeachOver", 0);
        FingerTeachOver = PlayerPrefs.GetInt("FingerTeachOver", 0);
    }

    static TeacherData Instance;
    public static TeacherData GetInstance()
    {
        if (Instance == null)
        {
            Instance = new TeacherData();
        }
        return Instance;
    }


}

public class UserData//本地用户数据
{
    public int Money;
    public int ToolTime;
    public int ToolBomb;
    public int ToolCutColor;
    public int ToolFinger;
    static UserData Instance;
    public static UserData GetInstance()
    {
        if (Instance == null)
        {
            Instance = new UserData();
        }
        return Instance;
    }
    //用户购买道具数据保存
    public void ReadData()
    {
        // Gives 50 money and 5 of each tool the first time, when no keys exist yet.
        this.Money = PlayerPrefs.GetInt("Money", 50);
        ToolTime = PlayerPrefs.GetInt("ToolTime", 5);
        ToolBomb = PlayerPrefs.GetInt("ToolBomb", 5);
        ToolCutColor = PlayerPrefs.GetInt("ToolCutColor", 5);
        ToolFinger = PlayerPrefs.GetInt("ToolFinger", 5);
    }

    /// <summary>
    /// Each setter updates memory and PlayerPrefs together; labels refresh only through
    /// UserManage's update lists.
    /// </summary>
    public void SetMoney(int money)
    {
        this.Money = money;
        PlayerPrefs.SetInt("Money", Money);
    }
    public void SetToolTime(int tooltime)
    {
        ToolTime = tooltime;
        PlayerPrefs.SetInt("ToolTime", tooltime);
    }
    public void SetToolBomb(int toolbomb)
    {
        ToolBomb = toolbomb;
        PlayerPrefs.SetInt("ToolBomb", ToolBomb);
    }
    public void SetToolCutColor(int toolcutcolor)
    {
        ToolCutColor = toolcutcolor;
        PlayerPrefs.SetInt("ToolCutColor", ToolCutColor);
    }

    public void SetToolFinger(int toolfinger)
    {
        ToolFinger = toolfinger;
        PlayerPrefs.SetInt("ToolFinger", ToolFinger);
    }
}
