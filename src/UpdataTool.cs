/*
 * Shows the owned count of one tool kind from UserData on this object's label. Start fills the
 * label and registers UpdateToolString with UserManage, so UpdateAllToolNumberString refreshes
 * every such label. OnDestroy takes the delegate back out.
 */
using UnityEngine;

public class UpdataTool : MonoBehaviour
{

    public TOOLKIND ToolKind;
    UILabel label;

    UpdateToolDel del;
    // Use this for initialization
    void Start()
    {
        label = gameObject.GetComponent<UILabel>();
        // A ToolKind other than these four leaves the label text unchanged.
        if (ToolKind == TOOLKIND.TIME)
        {
            label.text = UserData.GetInstance().ToolTime.ToString();
        }
        else if (ToolKind == TOOLKIND.BOMB)
        {
            label.text = UserData.GetInstance().ToolBomb.ToString();
        }
        else if (ToolKind == TOOLKIND.CUTCOLOR)
        {
            label.text = UserData.GetInstance().ToolCutColor.ToString();
        }
        else if (ToolKind == TOOLKIND.FINGER)
        {
            label.text = UserData.GetInstance().ToolFinger.ToString();
        }

        // The stored delegate is what OnDestroy removes from the shared list.
        del = new UpdateToolDel(UpdateToolString);
        UserManage.GetInstance().UpdateToolDelegateList.Add(del);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void UpdateToolString()
    {
        if (ToolKind == TOOLKIND.TIME)
        {
            label.text = UserData.GetInstance().ToolTime.ToString();
        }
        else if (ToolKind == TOOLKIND.BOMB)
        {
            label.text = UserData.GetInstance().ToolBomb.ToString();
        }
        else if (ToolKind == TOOLKIND.CUTCOLOR)
        {
            label.text = UserData.GetInstance().ToolCutColor.ToString();
        }
        else if (ToolKind == TOOLKIND.FINGER)
        {
            label.text = UserData.GetInstance().ToolFinger.ToString();
        }
    }

    void OnDestroy()
    {
        if (del != null)
        {
            // Without this removal, the shared list would keep calling into a destroyed label.
            UserManage.GetInstance().UpdateToolDelegateList.Remove(del);
        }
    }
}
