// Stand-in for NGUI's widgets UIWidget, UILabel, UISprite, UITexture (NGUI not available here; nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    // NGUI rebuilds the widget's geometry; there is no geometry here.
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    string mText = string.Empty;

    // null is kept as an empty text.
    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
