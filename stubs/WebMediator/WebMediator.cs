// Stand-in for the WebMediator plug-in (a native web view, not rebuilt): keeps its URL, margins and visibility, and logs them.
using UnityEngine;

public static class WebMediator
{
    public static bool Installed { get; private set; }
    public static string Url { get; private set; }
    public static bool Visible { get; private set; }
    /// <summary>Margins in pixels: left, top, right, bottom.</summary>
    public static int[] Margins { get; private set; } = new int[4];

    public static void Install()
    {
        Installed = true;
        Debug.Log("WebMediator: installed");
    }

    public static void LoadUrl(string url)
    {
        Url = url;
        Debug.Log("WebMediator: url " + url);
    }

    public static void SetMargin(int left, int top, int right, int bottom)
    {
        Margins = new int[] { left, top, right, bottom };
        Debug.Log("WebMediator: margins " + left + " " + top + " " + right + " " + bottom);
    }

    public static void Show()
    {
        Visible = true;
        Debug.Log("WebMediator: shown");
    }

    public static void Hide()
    {
        Visible = false;
        Debug.Log("WebMediator: hidden");
    }
}
