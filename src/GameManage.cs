/*
 * Runs the level's countdown. On waking it registers itself with UserManage, and from Start it
 * runs TimeTick once a second while mTime is above zero. At zero it cancels its invokes and sets
 * UserManage's game-over flag. The clock counts as paused whenever no TimeTick is scheduled.
 */
using UnityEngine;

public class GameManage : MonoBehaviour
{
    public Transform UIRoot;
    public float mXOffset;//地图原点
    public float mYOffset;
    public float mTime;//剩余时间

    void Awake()
    {
        UserManage.GetInstance().gGameManage = this;
    }

    void Start()
    {
        StartRepeating();
    }

    public void StartRepeating()
    {
        // The IsInvoking check stops a restart from scheduling a second repeating tick.
        if (mTime > 0 && !IsInvoking("TimeTick"))
        {
            InvokeRepeating("TimeTick", 1f, 1f);
        }
    }

    void TimeTick()
    {
        mTime--;
        if (mTime <= 0)
        {
            CancelInvoke();
            UserManage.GetInstance().gGameOver = true;
        }
    }

    //计时停止时不能点击
    public bool GetLevelState()
    {
        return !IsInvoking("TimeTick");
    }

    public void DebugMapPos(int x, int y)
    {
        Debug.Log("map pos: " + x + "," + y);
    }
}
