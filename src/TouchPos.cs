/*
 * Turns a press on a collider tagged "Player" into grid coordinates and passes them to
 * GameManage.DebugMapPos. It casts a ray from the UI camera through the mouse position, up to 200
 * units. Presses are ignored when the game is over or when GetLevelState returns true.
 */
using UnityEngine;

public class TouchPos : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown&&!UserManage.GetInstance().gGameOver)
        {
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitinfo;
            if (Physics.Raycast(ray, out hitinfo, 200))
            {
                if (UserManage.GetInstance().gGameManage.GetLevelState())
                {
                    return;
                }
                if (hitinfo.collider.gameObject.tag == "Player")
                {
                    // Cells are 85 units wide; for example, with x = mXOffset + 200, the value is
                    // 200 / 85 = 2.35, which truncates to column 2.
                    int posx = (int)((hitinfo.collider.transform.localPosition.x - UserManage.GetInstance().gGameManage.mXOffset) / 85);
                    // y is negated because rows count downward while local y decreases, so a local
                    // y of mYOffset - 170 gives row 2.
                    int posy = (int)((-hitinfo.collider.transform.localPosition.y + UserManage.GetInstance().gGameManage.mYOffset) / 85);
                    UserManage.GetInstance().gGameManage.DebugMapPos(posx, posy);

                }
            }
        }
    }
}
