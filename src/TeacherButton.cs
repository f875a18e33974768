using UnityEngine;

public class TeacherButton : MonoBehaviour 
{
    public TouchDel del;
	// Use this for initialization
	void Start () 
    {
	
	}
	
    /// <summary>
    /// Runs the original button's handler first, then deletes the whole tutorial.
    /// </summary>
    void OnClick()
    {
        if (del != null)
        {
            del();
        }
       TeacherManage.GetInstance().DelTeacher();
    }
	// Update is called once per frame
	void Update () 
    {
	
	}
}
