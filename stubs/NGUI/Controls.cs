// Stand-in for NGUI's UIImageButton, UICheckbox, UITable, UIDraggableCamera and UIDragCamera (NGUI not available here).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    bool mIsEnabled = true;

    // A disabled button takes no clicks (NGUIInput.Click); its sprite shows normalSprite or disabledSprite when set.
    public bool isEnabled
    {
        get { return mIsEnabled; }
        set
        {
            mIsEnabled = value;
            string sprite = value ? normalSprite : disabledSprite;
            UISprite target = GetComponentInChildren<UISprite>();
            if (target != null && !string.IsNullOrEmpty(sprite))
                target.spriteName = sprite;
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    // Flipped by NGUIInput.Click before the object's OnClick runs.
    public bool isChecked;
}

public class UITable : MonoBehaviour
{
    public int columns;                                  // 0: one row
    public Vector2 cellSize = new Vector2(100f, 100f);  // stand-in: no widget bounds to measure, every cell has this size

    // Lays the active children out in a grid, in child order, left to right then downwards, from localPosition (0, 0).
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
                continue;
            int col = columns > 0 ? i % columns : i;
            int row = columns > 0 ? i / columns : 0;
            child.localPosition = new Vector3(col * cellSize.x, -row * cellSize.y, child.localPosition.z);
            i++;
        }
    }
}

public class UIDraggableCamera : MonoBehaviour
{
    // Starts or ends a drag in NGUI; nothing is dragged here.
    public void Press(bool isPressed) { }
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}
