// Stand-in for the NGUI plug-in, which can't be had here: widgets that hold their settings and text, and a
// UICamera that sends OnClick to what a click hits. Only what the game's scripts call. Not NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    // A side's anchor: the target, a point on it (0 to 1) and pixels from there
    public struct AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public Pivot pivot = Pivot.Center;
    public AnchorPoint topAnchor;
    public AnchorPoint bottomAnchor;
    public AnchorPoint leftAnchor;
    public AnchorPoint rightAnchor;

    public void SetAnchor(Transform t)
    {
        topAnchor.target = t;
        bottomAnchor.target = t;
        leftAnchor.target = t;
        rightAnchor.target = t;
    }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UICamera : MonoBehaviour
{
    static UICamera sCurrent;

    public static Camera mainCamera => sCurrent == null ? null : sCurrent.GetComponent<Camera>();

    void Awake()
    {
        sCurrent = this;
    }

    void Update()
    {
        RaycastHit hit;
        if (Input.anyKeyDown && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue))
            hit.collider.gameObject.SendMessage("OnClick");
    }
}
