/*
 * Saves one skin texture as CurSkin.png under the persistent data path and hands that file to a
 * native routine that writes it to the photo album. A button and a status label show progress
 * while this runs. ExportCurSkin writes the file and then starts two separate coroutine chains.
 * One calls the native routine after 0.1 s. The other shows the success text at 2 s and restores
 * the button and label at 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class ExportSkin : MonoBehaviour 
{
    public static ExportSkin mInstance;

    public UIImageButton exportBtn;
    public UILabel exportStatus;

    public Texture2D[] skinTex = new Texture2D[33];

    /// <summary>
    /// The "__Internal" import binds to native code linked into the player build, so this call only
    /// resolves where that code is compiled in.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _PngWriteToAlbum(string path);


    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (ExportSkin.mInstance == this)
        {
            ExportSkin.mInstance = null;
        }
    }

    public static void ExportSkinToAlbum(string path)
    {
        Debug.Log("ExportSkinToAlbum ExportSkinToAlbum");
        _PngWriteToAlbum(path);
    }

    /// <summary>
    /// skinId indexes skinTex and must be 0 to 32 for the default array size; each export overwrites
    /// the same CurSkin.png.
    /// </summary>
    public void ExportCurSkin(int skinId)
    {
        Debug.Log("tag = " + skinId);

        string path = Application.persistentDataPath + "/CurSkin.png";
        byte[] pngBytes = skinTex[skinId].EncodeToPNG();
        System.IO.File.WriteAllBytes(path, pngBytes);

        exportBtn.GetComponent<UIImageButton>().isEnabled = false;
        exportStatus.text = "Staus: Exporting...";
        exportStatus.gameObject.SetActive(true);

        // The two chains run side by side, and the success text follows its timer alone, not any
        // result from the native call.
        StartCoroutine(ExportSkinFunction(path));
        StartCoroutine(ExportStatusSuccess());
    }

    IEnumerator ExportSkinFunction(string path)
    {
        yield return new WaitForSeconds(0.1f);
        ExportSkinToAlbum(path);
    }

    IEnumerator  ExportStatusSuccess()
    {
        yield return new WaitForSeconds(2f);
        exportStatus.text = "Staus: Export Success!";
        exportStatus.color = Color.green;
        StartCoroutine(ExportBtnRecover());
    }

    IEnumerator ExportBtnRecover()
    {
        yield return new WaitForSeconds(1f);
        exportBtn.GetComponent<UIImageButton>().isEnabled = true;
        exportStatus.gameObject.SetActive(false);
        exportStatus.color = Color.white;
    }
}
