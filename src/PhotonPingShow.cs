/*
 * Shows connection quality as one of six sprites, ping_0 to ping_5, and checks only every 64th
 * frame. Disconnected gives 0. Otherwise ping falls into bands: 250 ms lies in 200 to 299 and
 * gives ping_3, while 500 ms or more gives ping_1.
 */
using UnityEngine;

public class PhotonPingShow : MonoBehaviour 
{
    UISprite pingSprite;
    int pingValue = 1000;
    int pingNum;
    // Use this for initialization
    void Start()
    {
        pingSprite = gameObject.GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % 64 != 0)
            return;

        if (!PhotonNetwork.connected)
            pingNum = 0;
        else
        {
            pingValue = PhotonNetwork.GetPing();

            if (pingValue >= 500) pingNum = 1;
            if (pingValue >= 300 && pingValue < 500) pingNum = 2;
            if (pingValue >= 200 && pingValue < 300) pingNum = 3;
            if (pingValue >= 100 && pingValue < 200) pingNum = 4;
            if (pingValue < 100) pingNum = 5;
        }


        // The sprite is only reassigned when its name changes, so an unchanged band causes no
        // redraw.
        if (pingSprite != null && pingSprite.spriteName != ("ping_" + pingNum.ToString()))
        {
            pingSprite.spriteName = "ping_" + pingNum.ToString();
            pingSprite.MarkAsChanged();
        }
    }
}
