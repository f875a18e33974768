/*
 * Loads CSV tables from ServerUrl into UserManage and DailyTaskInfo. On waking it registers
 * itself, downloads strings.csv and keeps the first cell of each row as the string list, then
 * marks the config data as loaded. If the download fails, the registration is the only change.
 * GetDailyTask turns the first three rows of dailytask.csv into tasks 1 to 3, resets progress when
 * the stored date is not today, and then calls the task delegate if one is set.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text;

public class NetController : MonoBehaviour
{
    public string ServerUrl;//服务器目录

    void Awake()
    {
        UserManage.GetInstance().gNetController = this;
        CsvReader table = Download("strings.csv");
        if (table == null)
        {
            return;
        }
        UserManage.GetInstance().gStringClass = table;
        // Cleared first so that a second load replaces the list instead of appending to it.
        UserManage.GetInstance().gStringList.Clear();
        foreach (string[] row in table.mRows)
        {
            UserManage.GetInstance().gStringList.Add(row[0]);
        }
        UserManage.GetInstance().GetConfDataSucess = true;
    }

    //每日任务
    public void GetDailyTask()
    {
        CsvReader table = Download("dailytask.csv");
        if (table == null)
        {
            return;
        }
        DailyTaskInfo info = DailyTaskInfo.GetInstance();
        // Compares by calendar day in local time, so the task progress resets once per day.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (info.TimeStr != today)
        {
            info.ResetTaskPro();
            info.TimeStr = today;
            PlayerPrefs.SetString("missionDate", today);
        }
        // Requires at least three rows of five cells; a shorter table throws here, because only
        // the download itself is inside the try.
        for (int i = 0; i < 3; i++)
        {
            string[] row = table.mRows[i];
            info.DaliyTaskDic[i + 1] = new DailyTask(row[0], row[1], int.Parse(row[2]), int.Parse(row[3]), int.Parse(row[4]));
        }
        if (UserManage.GetInstance().gTaskDel != null)
        {
            UserManage.GetInstance().gTaskDel();
        }
    }

    CsvReader Download(string file)
    {
        try
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // The file name is appended directly, so ServerUrl must end with a slash.
                return new CsvReader(client.DownloadString(ServerUrl + file));
            }
        }
        catch (Exception e)
        {
            Debug.Log("download " + file + " failed: " + e.Message);
            return null;
        }
    }
}
