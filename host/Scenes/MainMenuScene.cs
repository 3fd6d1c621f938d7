using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// MainMenu: the menu scripts and what they find or dereference. Menu buttons are
    /// `call UIMenuDirectorExt &lt;Method&gt; [argument]`, as the scene's button wiring would do.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            // UIMenuDirector.Awake finds these panels by name (the menu uses no others).
            Obj("Panel(Pause)");
            Label("Label(Verify)", Obj("Panel(Verify)"));
            // PopPanel and PushPanel show and hide a panel's children: one label says what each is for.
            Label("Label(TipsNotEnoughCoins)", Obj("Panel(Tips)"), "Not enough coins");
            Label("Label(CoinsGetMore)", Obj("Panel(Coins)"), "Get more coins");
            Label("Label(WeaponsUpgrade)", Obj("Panel(Weapons)"), "Upgrade your weapons");
            Add<UIMenuDirector>(Obj("UIMenuDirector"));
            Add<UIMenuDirectorExt>(Obj("UIMenuDirectorExt"));
            Add<UIEventListenerDemo>(Obj("UIEventListenerDemo"));

            // The coin balance (UserDataKit), written by UIDataReader every frame.
            Add<UIDataReader>(Label("Label(Coins)", null).gameObject).intDataRefresh = UIDataReader.IntDataName.IntData_5;

            // The nickname input: the label NGUI's input writes to, submitted to itself.
            UILabel nickName = Label("Label(NickName)", null);
            Add<UIInputOnSubmitNickName>(nickName.gameObject).NickNameLabel = nickName;
            Add<WordFilter>(Obj("WordFilter")).mFilterWords = new string[] { "damn", "crap", "idiot" };
        }
    }
}
