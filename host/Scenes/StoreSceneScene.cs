using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// StoreScene: UIStoreDirector with what it finds and the fields it uses, a UIStoreBtnEvent button
    /// for each of its ButtonNames, UnibillDemo and StoreEventLinstener. Buttons are `click PATH`;
    /// the weapon cells are clones of one prefab, so the Nth cell's Upgrade is
    /// `click "Weapon(Cell)(Clone)/Image Button(Upgrade)#N"`.
    /// </summary>
    public static class StoreSceneScene
    {
        public static void Build()
        {
            UIStoreDirector store = Add<UIStoreDirector>(Obj("UIStoreDirector"));
            store.gemNumLabel = Label("Label(Gems)", null);
            store.giftBoxNumLabel = Label("Label(GiftBoxes)", null);
            Button("Image Button(BackToMenu)", null, UIStoreBtnEvent.ButtonName.BackToMenu);

            // The page buttons: UIStoreDirector marks the chosen one's sprite "_S".
            PageButton("Image Button(CoinPage)", UIStoreBtnEvent.ButtonName.CoinPage, "CoinPageBtn");
            PageButton("Image Button(WeaponPage)", UIStoreBtnEvent.ButtonName.WeaponPage, "WeaponPageBtn");
            PageButton("Image Button(SkinPage)", UIStoreBtnEvent.ButtonName.SkinPage, "ProfileInfo");

            // Coin page: the in-app items, in the order of the Unibill inventory.
            GameObject coins = Obj("Panel(Coins)");
            Button("Image Button(FreeCoins)", coins, UIStoreBtnEvent.ButtonName.FreeCoins);
            GameObject items = Obj("View UI(Coins)");
            for (UIStoreBtnEvent.ButtonName item = UIStoreBtnEvent.ButtonName.Item1; item <= UIStoreBtnEvent.ButtonName.Item7; item++)
            {
                Button("Image Button(" + item + ")", items, item);
            }
            Button("Image Button(Item8)", items, UIStoreBtnEvent.ButtonName.Item8);
            for (UIStoreBtnEvent.ButtonName item = UIStoreBtnEvent.ButtonName.ChristmasPack; item <= UIStoreBtnEvent.ButtonName.ItemNoAds; item++)
            {
                GameObject button = Button("Image Button(" + item + ")", items, item);
                if (item == UIStoreBtnEvent.ButtonName.ChristmasPack)
                {
                    store.santaPackBuyBtn = button;
                }
                if (item == UIStoreBtnEvent.ButtonName.ItemNoAds)
                {
                    store.noAdsPackBuyBtn = button;
                }
            }

            // Weapon page: the tool strip stays when the panel's content is hidden; the cells go in a table.
            Sprite("Sprite (ToolBlackStrip)", Obj("Panel(Weapon)"));
            GameObject table = Obj("Table", Obj("View UI"));
            Add<UITable>(table);
            store.weaponObjParent = table.transform;
            GameObject cell = Prefab("Weapon(Cell)");
            WeaponCell(cell);
            Button("Image Button(Upgrade)", cell, UIStoreBtnEvent.ButtonName.Upgrade);
            store.weaponPrefab = cell;

            // The upgrade tip: the weapon now and after, the question, and its buttons.
            Obj("Panel(TipsWindowTop)");
            Obj("Panel(TipsWindowBottom)");
            GameObject tips = Obj("Panel(UpgradeTips)");
            store.weaponObjCur = WeaponCell(Obj("Weapon(Cur)", tips)).gameObject;
            store.weaponObjAfter = WeaponCell(Obj("Weapon(After)", tips)).gameObject;
            Label("Label(Tips)", tips);
            Label("Label(TipsPrice)", tips);
            store.weaponGetCoinsLabel = Label("Label", Button("Image Button(GetCoins)", tips, UIStoreBtnEvent.ButtonName.GetCoins));
            Button("Image Button(Cancel)", tips, UIStoreBtnEvent.ButtonName.CloseUpgradeTips);
            Button("Image Button(Continue)", tips, UIStoreBtnEvent.ButtonName.Continue);

            // Skin page: the skin shown, its price and lock, the arrows, and the tip when it can't be paid.
            GameObject skin = Obj("Panel(Skin)");
            store.skinDisNameLabel = Label("Label(SkinName)", skin);
            store.skinPriceLabel = Label("Label(SkinPrice)", skin);
            store.skinPriceCoin = Sprite("Sprite(SkinPrice)", skin);
            store.skinLockSprite = Sprite("Sprite(SkinLock)", skin, "Lock").gameObject;
            GameObject setUnlock = Button("Image Button(SetUnlock)", skin, UIStoreBtnEvent.ButtonName.SkinSetUnlock);
            store.setUnlockBtn = setUnlock.GetComponent<UIImageButton>();
            store.skinSetUnlockLabel = Label("Label", setUnlock);
            Button("Image Button(LeftSkin)", skin, UIStoreBtnEvent.ButtonName.LeftSkin);
            Button("Image Button(RightSkin)", skin, UIStoreBtnEvent.ButtonName.RightSkin);
            store.skinTipPanel = Obj("Panel(SkinTips)", skin);
            store.skinTipLabel = Label("Label(SkinTips)", store.skinTipPanel);
            store.skinGetCoinsLabel = Label("Label", Button("Image Button(SkinGetCoins)", store.skinTipPanel, UIStoreBtnEvent.ButtonName.GetCoins));
            Button("Image Button(SkinCancel)", store.skinTipPanel, UIStoreBtnEvent.ButtonName.SkinCancel);
            store.skinTipPanel.SetActive(false);

            // The role model that wears the skin (shown on the skin page), and its 28 skins (blank materials).
            store.roleModel = Obj("RoleModel");
            store.hat = Part("hat", store.roleModel);
            store.body1 = Part("body1", store.roleModel);
            store.body2 = Part("body2", store.roleModel);
            store.body3 = Part("body3", store.roleModel);
            store.body4 = Part("body4", store.roleModel);
            store.body5 = Part("body5", store.roleModel);
            store.body6 = Part("body6", store.roleModel);
            store.roleModel.SetActive(false);
            for (int i = 0; i < store.hatSkin.Length; i++)
            {
                store.hatSkin[i] = new Material { name = "SkinHead_" + (i + 1) };
                store.bodySkin[i] = new Material { name = "SkinBody_" + (i + 1) };
            }

            // Billing: UnibillDemo grants what is bought, with a sound from its AudioSource.
            GameObject unibill = Obj("UnibillDemo");
            Add<AudioSource>(unibill);
            UnibillDemo demo = Add<UnibillDemo>(unibill);
            demo.coinClips = new AudioClip[5];
            for (int i = 0; i < demo.coinClips.Length; i++)
            {
                demo.coinClips[i] = new AudioClip { name = "Coin_" + (i + 1) };
            }
            Add<StoreEventLinstener>(Obj("StoreEventLinstener"));
        }

        /// <summary>A button (UIImageButton) whose OnClick runs that store action.</summary>
        static GameObject Button(string name, GameObject parent, UIStoreBtnEvent.ButtonName action)
        {
            GameObject go = Host.Build.Button(name, parent).gameObject;
            Add<UIStoreBtnEvent>(go).buttonName = action;
            return go;
        }

        static void PageButton(string name, UIStoreBtnEvent.ButtonName action, string sprite)
        {
            GameObject go = Button(name, null, action);
            go.GetComponent<UIImageButton>().normalSprite = sprite;
            Sprite("Background", go, sprite);
        }

        /// <summary>A weapon cell: UIStoreWeaponPrefab and the labels and sprites it shows its item in.</summary>
        static UIStoreWeaponPrefab WeaponCell(GameObject go)
        {
            UIStoreWeaponPrefab cell = Add<UIStoreWeaponPrefab>(go);
            cell.nameDisplayLabel = Label("Label(Name)", go);
            cell.priceLabel = Label("Label(Price)", go);
            cell.purchaseTypeSprite = Sprite("Sprite(PurchaseType)", go);
            cell.logoSprite = Sprite("Sprite(Logo)", go);
            cell.powerSprite = Sprite("Sprite(Power)", go);
            cell.clipSprite = Sprite("Sprite(Clip)", go);
            cell.fireRateSprite = Sprite("Sprite(FireRate)", go);
            cell.weaponLevelSprite = Sprite("Sprite(WeaponLevel)", go);
            return cell;
        }

        static GameObject Part(string name, GameObject model)
        {
            GameObject go = Obj(name, model);
            Add<Renderer>(go);
            return go;
        }
    }
}
