/*
 * When clicked, uses up one of the tool that ToolKind names. If that count in UserData is above
 * zero, it is set one lower; at zero nothing changes.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public TOOLKIND ToolKind;

    //使用一个道具
    public void OnClick()
    {
        UserData data = UserData.GetInstance();
        if (ToolKind == TOOLKIND.TIME && data.ToolTime > 0)
        {
            data.SetToolTime(data.ToolTime - 1);
        }
        else if (ToolKind == TOOLKIND.BOMB && data.ToolBomb > 0)
        {
            data.SetToolBomb(data.ToolBomb - 1);
        }
        else if (ToolKind == TOOLKIND.CUTCOLOR && data.ToolCutColor > 0)
        {
            data.SetToolCutColor(data.ToolCutColor - 1);
        }
        else if (ToolKind == TOOLKIND.FINGER && data.ToolFinger > 0)
        {
            data.SetToolFinger(data.ToolFinger - 1);
        }
        // Runs even when no tool was spent, so the tool strings are refreshed on every click.
        UserManage.GetInstance().UpdateAllToolNumberString();
    }
}
