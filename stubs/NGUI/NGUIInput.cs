// Stand-in for NGUI's touch and text input (NGUI not available here): the host's clicks, typing and submits.
using UnityEngine;

public static class NGUIInput
{
    // Reaches go only when it is active and its UIImageButton, if any, is enabled; a UICheckbox flips before OnClick.
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return;
        UIImageButton button = go.GetComponent<UIImageButton>();
        if (button != null && !button.isEnabled)
            return;
        UICheckbox box = go.GetComponent<UICheckbox>();
        if (box != null)
            box.isChecked = !box.isChecked;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    // Text typed into the input whose label is labelObject, then submitted: OnSubmit goes to the label's object and its parent.
    public static void Type(GameObject labelObject, string text)
    {
        UILabel label = labelObject.GetComponent<UILabel>();
        if (label != null)
            label.text = text;
        labelObject.SendMessage("OnSubmit", text, SendMessageOptions.DontRequireReceiver);
        Transform parent = labelObject.transform.parent;
        if (parent != null)
            parent.gameObject.SendMessage("OnSubmit", text, SendMessageOptions.DontRequireReceiver);
    }

    // OnSubmit to go, with the text of its (or its children's) label.
    public static void Submit(GameObject go)
    {
        UILabel label = go.GetComponentInChildren<UILabel>();
        go.SendMessage("OnSubmit", label != null ? label.text : string.Empty, SendMessageOptions.DontRequireReceiver);
    }
}
