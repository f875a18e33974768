/*
 * Lazy singleton that owns at most one Teacher overlay and forwards calls to it. CreateTeacher
 * loads the "Teacher" prefab under GameManage's UI root only when none exists. Most forwards do
 * nothing when no overlay exists, so they can be called freely after it has been destroyed.
 */
using UnityEngine;

public class TeacherManage 
{


    /// <summary>
    /// After DelTeacher, Unity's overloaded null check treats the destroyed object as null, so
    /// CreateTeacher can build a new one.
    /// </summary>
    GameObject mTeacher;
    static TeacherManage Instance;
	// Use this for initialization
    public static TeacherManage GetInstance()
    {
        if (Instance == null)
        {
            Instance = new TeacherManage();
        }
        return Instance;
    }
	public void SetRect(float xl,float xr,float yt,float yb)
	{
		if(mTeacher == null)return;
		mTeacher.GetComponent<Teacher>().SetRect(xl,xr,yt,yb);
	}
	public void HideHand()
	{
		if(mTeacher == null)return;
		mTeacher.GetComponent<Teacher>().HideHand();
	}
    public void DelTeacher()
    {
        GameObject.Destroy(mTeacher);
    }
    public void ClearTeacher()
    {
        if (mTeacher == null)
        {
            return;
        }
        mTeacher.GetComponent<Teacher>().ClearObjects();
    }
    public void CreateTeacher()
    {
        if (mTeacher != null)
        {
            return;
        }
        // Needs gGameManage to be set before this is called.
        mTeacher = UserManage.GetInstance().LoadGameObject("Teacher", UserManage.GetInstance().gGameManage.UIRoot, Vector3.zero, Vector3.one);
    }
    public void AddDisplayObj(GameObject obj)
    {
        if (mTeacher == null)
        {
            return;
        }
        mTeacher.GetComponent<Teacher>().AddDisplayObj(obj);
    }
	/// <summary>
	/// This method and SetTouchObj have no null check, so CreateTeacher must have run first.
	/// </summary>
	public void AddDisplayObjWithOutIns(GameObject obj,Vector3 localpos,Vector3 localscal)
    {
        mTeacher.GetComponent<Teacher>().AddDisplayObjWithOutInstantiate(obj,localpos,localscal);
    }
	

    public void SetTouchObj(GameObject obj)
    {
        mTeacher.GetComponent<Teacher>().AddTouchObj(obj);
    }
    public void SetWidget(UIWidget wid)
    {
        if (mTeacher == null)
        {
            return;
        }
        mTeacher.GetComponent<Teacher>().SetWidgetConfig(wid);
    }
	public void SetHandPos(Vector3 pos)
	{
		if(mTeacher==null)return;
		mTeacher.GetComponent<Teacher>().SetHandPos(pos);
	}
	public void SetHelpStr(int id)
	{
		if(mTeacher==null)return;
		mTeacher.GetComponent<Teacher>().SetHelpStr(id);
	}
    public void SetHelpStr(int id,Vector3 pos)
    {
        if (mTeacher == null)return;
        mTeacher.GetComponent<Teacher>().SetHelpStr(id, pos);
    }
}
