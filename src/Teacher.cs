/*
 * Drives the tutorial overlay: a pointing hand, a help label, copies of display objects and one
 * clickable copy of a real button, all placed under `widget`. While the overlay exists, Start
 * cancels GameManage's invokes and OnDestroy restarts them, so the game's timed calls pause during
 * the lesson. The touch copy runs the real button's OnClick and then asks TeacherManage to destroy
 * the whole overlay, which ends the pause.
 */
using UnityEngine;
using System.Collections.Generic;


public class Teacher : MonoBehaviour 
{
    GameObject TouchObject;
    public UIWidget widget;

	public Transform Hand;
	public Translate Helpstr;
 
    List<GameObject> OnlyDisplayObjList = new List<GameObject>();

    Transform uiroot;
    /// <summary>
    /// Clamp box for the help label in the overlay's local coordinates; maxy is the top and miny
    /// the bottom, both negative.
    /// </summary>
    float minx = 382f;
    float maxx = 1381f;
    float maxy = -213f;
    float miny = -931;
	// Use this for initialization
	public void SetRect(float xl,float xr,float yt,float yb)
	{
		// The arguments come as left, right, top, bottom, so yt goes to maxy and yb to miny.
		minx = xl;maxx = xr;miny = yb;maxy = yt;
	}
	public void HideHand()
	{
		Hand.gameObject.SetActive(false);
	}
	public void SetHandPos(Vector3 pos)
	{
		if(!Hand.gameObject.activeSelf)return;
		// The hand sits 50 units left of and 80 units below the target point; only the help label
		// is clamped.
		Hand.localPosition = new Vector3(pos.x - 50f, pos.y - 80f, pos.z);
		float x = pos.x;float y = pos.y;
		if(x < minx)
			x = minx;
		if(x>maxx)
			x = maxx;
		if(y < miny)
			y = miny;
		if(y > maxy)
			y = maxy;
		// Puts the label 250 units below the clamped point, or above it when below would pass the
		// bottom edge; for example, with y = -900, -1150 < -931, so the label goes to y = -650.
		if(y -250f < miny)
		{
			Helpstr.transform.parent.transform.localPosition = new Vector3(x,y + 250f,pos.z);
		}else{
			Helpstr.transform.parent.transform.localPosition = new Vector3(x,y - 250f,pos.z);
		}
	}
	public void SetHelpStr(int id)
	{
		Helpstr.SetIndex(id);
	}
	public void SetHelpStr(int id,Vector3 pos)
	{
		Helpstr.SetIndex(id);
		Helpstr.transform.parent.transform.localPosition = pos;
	}
    void Awake()
    {
        // Requires an object named exactly "UI Root"; SetWidgetConfig anchors to it.
        uiroot = GameObject.Find("UI Root").transform;
    }
    /// <summary>
    /// Anchors `widget` to the UI root with the other widget's pivot and anchor offsets, so the
    /// overlay area lines up with that widget's layout.
    /// </summary>
    public void SetWidgetConfig(UIWidget outwidget)
    {
        widget.SetAnchor(uiroot);
        widget.pivot = outwidget.pivot;
        widget.topAnchor.relative = outwidget.topAnchor.relative;
        widget.bottomAnchor.relative = outwidget.bottomAnchor.relative;
        widget.leftAnchor.relative = outwidget.leftAnchor.relative;
        widget.rightAnchor.relative = outwidget.rightAnchor.relative;
        widget.topAnchor.absolute = outwidget.topAnchor.absolute;
        widget.bottomAnchor.absolute = outwidget.bottomAnchor.absolute;
        widget.leftAnchor.absolute = outwidget.leftAnchor.absolute;
        widget.rightAnchor.absolute = outwidget.rightAnchor.absolute;
    }
    /// <summary>
    /// Moves the caller's own object into the overlay, so ClearObjects destroys that object itself,
    /// not a copy.
    /// </summary>
    public void AddDisplayObjWithOutInstantiate(GameObject obj,Vector3 localpos,Vector3 localscal)
    {
        obj.transform.parent = widget.transform;
        obj.transform.localScale = localscal;
        obj.transform.localPosition = localpos;
        OnlyDisplayObjList.Add(obj);
    }
    public void AddDisplayObj(GameObject obj)
    {
        // The clone gets the original's local scale and position after reparenting, so it sits at
        // the same local spot under `widget`.
        GameObject dis = (GameObject)Instantiate(obj);
        dis.transform.parent = widget.transform;
        dis.transform.localScale = obj.transform.localScale;
        dis.transform.localPosition = obj.transform.localPosition;
        OnlyDisplayObjList.Add(dis);
    }

    public void AddTouchObj(GameObject obj)
    {
        if (TouchObject != null)
        {
            Destroy(TouchObject);
        }
        GameObject Tobj = (GameObject)Instantiate(obj);
        // Removes the real controller from the copy so a click on it cannot trigger the button
        // twice.
        Destroy(Tobj.GetComponentInChildren<ButtonController>());
        // Binds the original button's OnClick, so the real handler runs on the real object,
        // followed by TeacherButton's teardown.
        Tobj.AddComponent<TeacherButton>().del = new TouchDel(obj.GetComponent<ButtonController>().OnClick);
        Tobj.name = obj.name;
        Tobj.transform.parent = widget.transform;
        // Shifted 2 units along z, relative to the original, from the other widgets.
        Tobj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 2);
        Tobj.transform.localScale = obj.transform.localScale;
        TouchObject = Tobj;

    }
    /// <summary>
    /// The list is cleared only after every display object has been destroyed.
    /// </summary>
    public void ClearObjects()
    {
        foreach (GameObject obj in OnlyDisplayObjList)
        {
            Destroy(obj);
        }

        if (TouchObject != null)
        {
            Destroy(TouchObject);
        }
        OnlyDisplayObjList.Clear();

    }
	// Use this for initialization
	void Start () 
    {
	  // Paired with OnDestroy below: GameManage's pending invokes stop for as long as the teacher
	  // object lives.
	  UserManage.GetInstance().gGameManage.CancelInvoke();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void OnDestroy()
    {
        // Restarts the game's repeating calls that Start cancelled.
        UserManage.GetInstance().gGameManage.StartRepeating();
    }

}
