using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// Profile: UIProfileDirector with the fields it uses, a UIProfileBtnEvent button for each
    /// ButtonName ("Image Button(&lt;ButtonName&gt;)"), the share scripts on their buttons and ExportSkin.
    /// The skin page is the one open at start; the other pages, the unlock tip, the reward tip, the
    /// export status and the web view's close button start hidden. Art is blank placeholders.
    /// A reward's button is not in this part of the program: `call UIProfileDirector PopRewardTipPanel TAG`.
    /// </summary>
    public static class ProfileScene
    {
        const int SkinNum = 33;

        public static void Build()
        {
            UIProfileDirector d = Add<UIProfileDirector>(Obj("UIProfileDirector"));
            ExportSkin export = Add<ExportSkin>(Obj("ExportSkin"));

            GameObject root = Obj("Panel(Root)");
            d.rootPanel = root;
            d.coinNumLabel = Label("Label(Coins)", root);
            d.levelSprite = Sprite("Sprite(Level)", root);
            Add<SpriteFillAmountSet>(d.levelSprite.gameObject);
            d.skinPageBtn = PageButton(root, UIProfileBtnEvent.ButtonName.SkinPage, "ProfileInfo");
            d.equipmentPageBtn = PageButton(root, UIProfileBtnEvent.ButtonName.EquipmentPage, "WeaponPageBtn");
            d.growthInfoPageBtn = PageButton(root, UIProfileBtnEvent.ButtonName.GrowthInfoPage, "ProfileSkin");
            d.armorPageBtn = PageButton(root, UIProfileBtnEvent.ButtonName.ArmorPage, "ArmorPageBtn");
            Btn(root, UIProfileBtnEvent.ButtonName.BackToMenu);

            // Skin page: the skin on the role model, set, export and upload.
            GameObject skin = d.skinPagePanel = Obj("Panel(Skin)", root);
            d.skinDisNameLabel = Label("Label(SkinName)", skin);
            Btn(skin, UIProfileBtnEvent.ButtonName.LeftSkin);
            Btn(skin, UIProfileBtnEvent.ButtonName.RightSkin);
            d.setSkinBtn = Btn(skin, UIProfileBtnEvent.ButtonName.SetSkin);
            d.skinSetLabel = Label("Label(SetSkin)", d.setSkinBtn.gameObject);
            export.exportBtn = Btn(skin, UIProfileBtnEvent.ButtonName.ExportSkin);
            export.exportStatus = Label("Label(ExportStatus)", skin);
            export.exportStatus.gameObject.SetActive(false);
            Btn(skin, UIProfileBtnEvent.ButtonName.UploadSkin);
            GameObject model = d.roleModel = Obj("RoleModel", root);
            d.hat = Part("hat", model);
            d.body1 = Part("body1", model);
            d.body2 = Part("body2", model);
            d.body3 = Part("body3", model);
            d.body4 = Part("body4", model);
            d.body5 = Part("body5", model);
            d.body6 = Part("body6", model);
            for (int i = 0; i < SkinNum; i++)
            {
                d.hatSkin[i] = new Material { name = "SkinHead_" + (i + 1) };
                d.bodySkin[i] = new Material { name = "SkinBody_" + (i + 1) };
                export.skinTex[i] = new Texture2D(64, 32) { name = "Skin_" + (i + 1) };
            }

            // Equipment page: the owned weapons' cells, the eight equip windows and the unlock tip.
            GameObject equipment = d.equipmentPagePanel = Obj("Panel(Equipment)", root);
            d.EquipmentScrollView = Obj("EquipmentScrollView", equipment);
            d.weaponObjParent = Add<UITable>(Obj("Table(Weapons)", d.EquipmentScrollView)).transform;
            GameObject cell = d.weaponPrefab = Prefab("WeaponCell");
            UIProfileWeaponPrefab cellScript = Add<UIProfileWeaponPrefab>(cell);
            cellScript.nameDisplayLabel = Label("Label(Name)", cell);
            cellScript.logoSprite = Sprite("Sprite(Logo)", cell);
            cellScript.weaponLevelSprite = Sprite("Sprite(Level)", cell);
            cellScript.equippedSprite = Sprite("Sprite(Equipped)", cell, "Equipped");
            for (int i = 0; i < d.equipedWindow.Length; i++)
            {
                // UnlockTip reads the slot sprite as child 0 and the logo as child 1.
                GameObject window = d.equipedWindow[i] = Obj("Window(" + (i + 1) + ")", equipment);
                UIProfileEquipedDisplay display = Add<UIProfileEquipedDisplay>(window);
                display.slotSprite = Sprite("Sprite(Slot)", window);
                display.logoSprite = Sprite("Sprite(Logo)", window);
                Add<UIProfileBtnEvent>(window).buttonName = UIProfileBtnEvent.ButtonName.UnlockTip;
            }
            GameObject tip = d.unlockTipPanel = Obj("Panel(UnlockTip)", equipment);
            d.unlockTipLabel = Label("Label(UnlockTip)", tip);
            d.unlockBtn = Btn(tip, UIProfileBtnEvent.ButtonName.UnlockAWindow);
            Btn(tip, UIProfileBtnEvent.ButtonName.CancelTip);
            tip.SetActive(false);
            equipment.SetActive(false);

            d.growthInfoPagePanel = Obj("Panel(GrowthInfo)", root);
            d.growthInfoPagePanel.SetActive(false);

            // Armor page: the shown armor, its time left, the hours chosen, price and sale text.
            GameObject armor = d.armorPagePanel = Obj("Panel(Armor)", root);
            d.armorTextrue = Add<UITexture>(Obj("Texture(Armor)", armor)).gameObject;
            d.equipmentArmorTexture = Add<UITexture>(Obj("Texture(Equipped)", armor));
            string[] armorNames = UserDataController.AllArmorNameList;
            for (int i = 0; i < d.armorTextrueArray.Length; i++)
            {
                d.armorTextrueArray[i] = new Texture2D(128, 128) { name = armorNames[i] };
            }
            d.armorRemainingTimeLabel = Label("Label(ArmorRemainingTime)", armor);
            d.armorTimeLabel = Label("Label(ArmorTime)", armor);
            d.timeFillScaleLabel = Label("Label(TimeFillScale)", armor);
            d.timePriceLabel = Label("Label(TimePrice)", armor);
            Btn(armor, UIProfileBtnEvent.ButtonName.LeftArmor);
            Btn(armor, UIProfileBtnEvent.ButtonName.RightArmor);
            Btn(armor, UIProfileBtnEvent.ButtonName.LeftArmorTime);
            Btn(armor, UIProfileBtnEvent.ButtonName.RightArmorTime);
            d.armorTimeFillBtn = Btn(armor, UIProfileBtnEvent.ButtonName.BuyArmorTime);
            Btn(armor, UIProfileBtnEvent.ButtonName.SelectArmor);
            armor.SetActive(false);

            // The honor reward tip with its share buttons; each share script sits on its button.
            GameObject reward = d.rewardTipPanel = Obj("Panel(RewardTip)", root);
            d.rewardName = Label("Label(RewardName)", reward);
            d.rewardLevel = Label("Label(RewardLevel)", reward);
            d.rewardCoin = Label("Label(RewardCoin)", reward);
            d.nickNameTip = Label("Label(NickName)", reward);
            d.levelTip = Label("Label(Level)", reward);
            d.rankTip = Sprite("Sprite(Rank)", reward);
            d.facebookBtn = Btn(reward, UIProfileBtnEvent.ButtonName.FaceBook);
            Add<ProfileFacebookBtnEvent>(d.facebookBtn.gameObject);
            d.facebookCoin = Obj("FacebookCoin", reward);
            d.twitterBtn = Btn(reward, UIProfileBtnEvent.ButtonName.Twitter);
            Add<ProfileTwitterBtnEvent>(d.twitterBtn.gameObject);
            d.twitterCoin = Obj("TwitterCoin", reward);
            Btn(reward, UIProfileBtnEvent.ButtonName.CloseRewardTip);
            reward.SetActive(false);

            // Over the web view, outside the root panel that the upload hides.
            d.closeWebViewBtn = Btn(null, UIProfileBtnEvent.ButtonName.CloseWebView).gameObject;
            d.closeWebViewBtn.SetActive(false);
        }

        /// <summary>"Image Button(NAME)" that clicks through UIProfileBtnEvent with that ButtonName.</summary>
        static UIImageButton Btn(GameObject parent, UIProfileBtnEvent.ButtonName name)
        {
            UIImageButton button = Button("Image Button(" + name + ")", parent);
            Add<UIProfileBtnEvent>(button.gameObject).buttonName = name;
            return button;
        }

        /// <summary>A page button: the director marks its UIImageButton and child sprite "_S".</summary>
        static UIImageButton PageButton(GameObject parent, UIProfileBtnEvent.ButtonName name, string spriteName)
        {
            UIImageButton button = Btn(parent, name);
            button.normalSprite = spriteName;
            Sprite("Background", button.gameObject, spriteName);
            return button;
        }

        /// <summary>A part of the role model: its renderer takes the skin's material.</summary>
        static GameObject Part(string name, GameObject model)
        {
            GameObject part = Obj(name, model);
            Add<Renderer>(part);
            return part;
        }
    }
}
