using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// A match map: FreeRun3_1 … FreeRun12_1 online (Online), FreeRun3 … FreeRun20 local Wi-Fi (Local).
    /// One scene for every map: the scripts look up no map-specific object, only the spawns. The
    /// pause menu's buttons are `call UIMenuDirectorExt &lt;Method&gt;`, the HUD's and the lobby's
    /// buttons `click NAME`; other players are the server's (`enter`, `leave`, `rpc`), or locally the GameKit peers (`peer ...`).
    /// </summary>
    public static class MatchScene
    {
        public static void Online()
        {
            Build(false);
        }

        public static void Local()
        {
            Build(true);
        }

        public static void Build(bool local)
        {
            // Game and NGUI: the match mode PlayerLogic treats as multiplayer, and the weapon carried in.
            Add<Game>(Obj("Game")).gameMode = Game.Mode.LocalOnline;
            Add<NGUI>(Obj("NGUI")).curWeapon = "Deagle";

            // Four spawns a team (RandomPosition): cops at z 20, robbers at z -20.
            for (int i = 1; i <= 4; i++)
            {
                Obj("Spawn_1_" + i).transform.position = new Vector3(10 * i, 0, 20);
                Obj("Spawn_2_" + i).transform.position = new Vector3(10 * i, 0, -20);
            }

            // The local player and what PlayerLogic finds.
            GameObject player = Obj("ExampleCharacter");
            Add<PlayerLogic>(player);
            Add<CharacterController>(player);
            GameObject body = Obj("Body", player);
            // Sliderotate turns the player and tilts LookObject, which carries the gun and the camera.
            Add<Sliderotate>(player);
            GameObject look = Obj("LookObject", body);
            GameObject gun = Obj("Gun", look);
            Add<Camera>(Obj("Main Camera", look));
            Obj("AudioListenerControl", player).transform.localPosition = new Vector3(0, 2, 0);
            foreach (string name in new[] { "EnemyDieAudio", "BulletHitAudio", "headshotKill" })
            {
                Add<AudioSource>(Obj(name));
            }
            Add<Renderer>(Obj("IsDied"));
            Add<Renderer>(Obj("IsFireOnline"));
            Add<GUITexture>(Obj("PlayerBlood")).enabled = false;

            // The match's state and the other players' avatars. The GameKit peers address it by name.
            GameObject managerObject = Obj("CNRMultiplayerManager");
            CNRMultiplayerManager manager = Add<CNRMultiplayerManager>(managerObject);
            Add<PhotonView>(managerObject);
            manager.multiplayerMode = local ? MultiMode.WLANMode : MultiMode.PhotonCloudOnline;
            manager.myPlayerCharacterBody = body.transform;
            manager.myPlayerCharacterGun = gun.transform;
            Material[][] materials = AvatarMaterials();
            manager.copPrefab = Avatar("CopNetPlayer", materials);
            manager.robberPrefab = Avatar("RobberNetPlayer", materials);

            // UIMenuDirector finds the panels by name; it hides Pause, Chat and LostConnection in
            // Awake and Result in Start (their children go inactive).
            UIMenuDirector menu = Add<UIMenuDirector>(Obj("UIMenuDirector"));
            Add<UIMenuDirectorExt>(Obj("UIMenuDirectorExt"));
            manager.mLobbyPanel = LobbyPanel(local);
            Hud();
            ChatPanels();
            PausePanel();
            Label("Label(LostConnection)", Obj("Panel(LostConnection)"), "Lost connection to the server");
            menu.resultInfoList = ResultPanel();

            PopMessages();
            Add<GameMasterKit>(Obj("GameMasterKit"));
            TouchAndProps(local);
        }

        /// <summary>The lobby panel: team buttons, Go, the room, the players by team and the time left.</summary>
        static GameObject LobbyPanel(bool local)
        {
            GameObject panel = Obj("Panel(Lobby)");
            if (local)
            {
                return LocalLobby(panel);
            }
            UILabel tips = Label("Label(TeamChangeTips)", panel);
            LobbyButton("WWCopSelectButton", panel, LobbyButtonEvent.ButtonName.WWCopSelectButton, tips);
            LobbyButton("WWRobberSelectButton", panel, LobbyButtonEvent.ButtonName.WWRobberSelectButton, tips);
            GameObject start = LobbyButton("WWStartButton", panel, LobbyButtonEvent.ButtonName.WWStartButton, tips);
            Label("Label(Go)", start);
            Reader(start, LobbyDataReader.DataName.WWStartButton);
            Reader(Label("WWServerConnectedNum", panel).gameObject, LobbyDataReader.DataName.WWServerConnectedNum);
            Reader(Label("GameRoundTimeRest", panel).gameObject, LobbyDataReader.DataName.GameRoundTimeRest);
            GameObject list = Obj("WWPlayerList", panel);
            Reader(list, LobbyDataReader.DataName.WWPlayerList);
            for (int i = 1; i <= 20; i++)
            {
                Label("PlayerStatusLabel_" + i, list);
            }
            return panel;
        }

        /// <summary>
        /// The local Wi-Fi lobby: the peer count, the team buttons (their sprite shows the team chosen),
        /// Start (its label shows the step), Refresh, my status, the players by slot and those in game
        /// by team, the time left.
        /// </summary>
        static GameObject LocalLobby(GameObject panel)
        {
            Reader(Label("ServerConnectedNum", panel).gameObject, LobbyDataReader.DataName.ServerConnectedNum);
            foreach (string team in new[] { "CopSelectButton", "RobberSelectButton" })
            {
                GameObject button = LobbyButton(team, panel, (LobbyButtonEvent.ButtonName)Enum.Parse(typeof(LobbyButtonEvent.ButtonName), team), null);
                Add<UIImageButton>(button);
                Sprite("Sprite(" + team + ")", button);
                Reader(button, (LobbyDataReader.DataName)Enum.Parse(typeof(LobbyDataReader.DataName), team));
            }
            GameObject start = LobbyButton("StartButton", panel, LobbyButtonEvent.ButtonName.StartButton, null);
            Label("Label(Start)", start);
            Reader(start, LobbyDataReader.DataName.StartButton);
            LobbyButton("RefreshButton", panel, LobbyButtonEvent.ButtonName.RefreshButton, null);
            Reader(Label("MyStatusLabel", panel).gameObject, LobbyDataReader.DataName.MyStatusLabel);
            foreach (LobbyDataReader.DataName list in new[] { LobbyDataReader.DataName.PlayerList, LobbyDataReader.DataName.PlayerListInGame })
            {
                GameObject go = Obj(list.ToString(), panel);
                Reader(go, list);
                for (int i = 1; i <= 20; i++)
                {
                    Label("PlayerStatusLabel_" + i, go);
                }
            }
            Reader(Label("GameRoundTimeRest", panel).gameObject, LobbyDataReader.DataName.GameRoundTimeRest);
            return panel;
        }

        static GameObject LobbyButton(string name, GameObject panel, LobbyButtonEvent.ButtonName button, UILabel tips)
        {
            LobbyButtonEvent e = Add<LobbyButtonEvent>(Obj(name, panel));
            e.mButtonName = button;
            e.mTeamChangeTipsLabel = tips;
            return e.gameObject;
        }

        static void Reader(GameObject go, LobbyDataReader.DataName data)
        {
            Add<LobbyDataReader>(go).mData = data;
        }

        /// <summary>
        /// The HUD: health, kills, team, ping, the respawn countdown and the mode's bars (Panel(Top));
        /// the medikit and armor buttons of UIGameSceneDirector (Panel(LeftMenu), Panel(RightMenu)).
        /// </summary>
        static void Hud()
        {
            GameObject top = Obj("Panel(Top)");
            HudData(Label("Label(Blood)", top).gameObject, UIDataReader.IntDataName.IntData_1);
            HudData(Sprite("Sprite(Blood)", top).gameObject, UIDataReader.IntDataName.IntData_Blood);
            HudData(Label("Label(Kills)", top).gameObject, UIDataReader.IntDataName.IntData_2);
            HudData(Label("Label(Team)", top).gameObject, UIDataReader.IntDataName.IntData_Team);
            HudData(Sprite("Sprite(TeamLogo)", top).gameObject, UIDataReader.IntDataName.IntData_TeamLogo);
            Add<PhotonPingShow>(Sprite("Sprite(Ping)", top).gameObject);
            Label("Seconds", top);
            Sprite("Sprite (PlayerHead)", top);
            UIModDirector mod = Add<UIModDirector>(Obj("UIModDirector"));
            mod.copResSprite = Sprite("Sprite(CopRes)", top).gameObject;
            mod.robberResSprite = Sprite("Sprite(RobberRes)", top).gameObject;
            mod.copFlagSprite = Sprite("Sprite(CopFlag)", top).gameObject;
            mod.robberFlagSprite = Sprite("Sprite(RobberFlag)", top).gameObject;
            mod.copResourceLabel = Label("Label(CopResource)", top).gameObject;
            mod.robberResourceLabel = Label("Label(RobberResource)", top).gameObject;

            UIGameSceneDirector director = Add<UIGameSceneDirector>(Obj("UIGameSceneDirector"));
            GameObject left = Obj("Panel(LeftMenu)");
            director.mediKitBtn = HudButton("Image Button(MediKit)", left, UIGameSceneBtnEvent.ButtonName.MediKit);
            director.mediKitBackgroudF = Sprite("Sprite(MediKitCooldown)", left);
            director.mediKitTip = Obj("MediKitTip", left);
            director.mediKitTipLabel = Label("Label(MediKitTip)", director.mediKitTip);
            director.mediKitTip.SetActive(false);
            GameObject right = Obj("Panel(RightMenu)");
            director.addArmorBtn = HudButton("Image Button(AddArmor)", right, UIGameSceneBtnEvent.ButtonName.AddArmor);
            Sprite("Sprite(AddArmor)", director.addArmorBtn.gameObject);
            director.addArmorBackgroudF = Sprite("Sprite(ArmorDurability)", right);
            director.addArmorTip = Obj("AddArmorTip", right);
            director.addArmorTipLabel = Label("Label(AddArmorTip)", director.addArmorTip);
            director.addArmorTip.SetActive(false);
        }

        static void HudData(GameObject go, UIDataReader.IntDataName data)
        {
            Add<UIDataReader>(go).intDataRefresh = data;
        }

        static UIImageButton HudButton(string name, GameObject parent, UIGameSceneBtnEvent.ButtonName button)
        {
            UIImageButton b = Button(name, parent);
            Add<UIGameSceneBtnEvent>(b.gameObject).buttonName = button;
            return b;
        }

        /// <summary>
        /// The chat: its lines (ChatText, IntData_CNRMsg, with the back sprite) and the button that
        /// pushes them away, both always shown; the input in Panel(Chat), which the chat button toggles.
        /// </summary>
        static void ChatPanels()
        {
            GameObject text = Obj("Panel(ChatText)");
            GameObject lines = Label("ChatText", text).gameObject;
            HudData(lines, UIDataReader.IntDataName.IntData_CNRMsg);
            lines.GetComponent<UIDataReader>().TextBackSprite = Sprite("Sprite(ChatTextBack)", text).gameObject;
            Sprite("Sprite(PushChatText)", Button("Image Button(PushChatText)", Obj("Panel(ChatBar)"), "PopChatText").gameObject, "PopChatText");

            GameObject input = Obj("Input(Chat)", Obj("Panel(Chat)"));
            Add<UIInputOnSubmit>(input).showLabel = Label("Label(ChatInput)", input);
        }

        /// <summary>The pause panel's checkboxes: system messages, send to team, receive team only, sound.</summary>
        static void PausePanel()
        {
            GameObject pause = Obj("Panel(Pause)");
            Checkbox("Checkbox(SystemMsg)", pause, PauseCheckBox.cbType.SystemMsgSwitchCheckbox);
            Checkbox("Checkbox(SendToTeam)", pause, PauseCheckBox.cbType.SendToTeamCheckbox);
            Checkbox("Checkbox(ReceiveTeamOnly)", pause, PauseCheckBox.cbType.ReceiveCheckbox);
            Checkbox("Checkbox(Sound)", pause, PauseCheckBox.cbType.NoSoundCheckbox);
        }

        static void Checkbox(string name, GameObject parent, PauseCheckBox.cbType type)
        {
            GameObject go = Obj(name, parent);
            Add<UICheckbox>(go);
            Add<PauseCheckBox>(go).type = type;
        }

        /// <summary>
        /// The round's result board: the new-round button and ResultInfoListDataReader
        /// with its 7 rows a team and the sprites, labels and sound it shows.
        /// </summary>
        static GameObject ResultPanel()
        {
            GameObject panel = Obj("Panel(Result)");
            Button("Image Button(NewRound)", panel);
            GameObject list = Obj("ResultInfoList", panel);
            ResultInfoListDataReader reader = Add<ResultInfoListDataReader>(list);
            for (int i = 1; i <= 7; i++)
            {
                foreach (string row in new[] { "NickB", "KillB", "RB", "Nick", "Kill", "R" })
                {
                    Label("Label(" + row + i + ")", list);
                }
            }
            reader.robberWinSprite = Sprite("Sprite(RobberWin)", list);
            reader.copWinSprite = Sprite("Sprite(CopWin)", list);
            reader.ratingSprite = Sprite("Sprite(Rating)", list);
            reader.copResSprite = Sprite("Sprite(CopResult)", list);
            reader.robberResSprite = Sprite("Sprite(RobberResult)", list);
            reader.coinNumLabel = Label("Label(CoinNum)", list);
            reader.expNumLabel = Label("Label(ExpNum)", list);
            reader.copResourceNumLabel = Label("Label(CopResourceNum)", list);
            reader.robberResourceNumLabel = Label("Label(RobberResourceNum)", list);
            Add<AudioSource>(reader.showRatingAudio = Obj("ShowRatingAudio", list));
            return list;
        }

        /// <summary>The growth pop-ups: a prefab each for coins, exp and kill texts, shown under PopMessages.</summary>
        static void PopMessages()
        {
            UIPopMessageDirector pops = Add<UIPopMessageDirector>(Obj("UIPopMessageDirector"));
            pops.coinObjParent = Obj("PopMessages").transform;
            pops.coinPrefab = PopPrefab("PopCoin", UIPopMessagePrefab.MessageTag.Coin).gameObject;
            pops.expPrefab = PopPrefab("PopExp", UIPopMessagePrefab.MessageTag.Exp).gameObject;
            pops.killInfoPrefab = PopPrefab("PopKillInfo", UIPopMessagePrefab.MessageTag.KillInfo).gameObject;
        }

        static UIPopMessagePrefab PopPrefab(string name, UIPopMessagePrefab.MessageTag tag)
        {
            GameObject root = Prefab(name);
            UIPopMessagePrefab pop = Add<UIPopMessagePrefab>(root);
            pop.messageTag = tag;
            UILabel label = Label("Label(" + tag + ")", root);
            if (tag == UIPopMessagePrefab.MessageTag.Coin)
            {
                pop.coinNumLabel = label;
            }
            else if (tag == UIPopMessagePrefab.MessageTag.Exp)
            {
                pop.expNumLabel = label;
            }
            else
            {
                pop.killInfoNumLabel = label;
            }
            return pop;
        }

        /// <summary>
        /// Blank placeholder materials: the 33 skins' body and head ("SkinBody_n", "SkinHead_n" as
        /// GrowthManagerKit names them), the friend and enemy blood bar and name, 21 rank badges.
        /// </summary>
        static Material[][] AvatarMaterials()
        {
            Material[][] m = { new Material[33], new Material[33], new Material[4], new Material[21] };
            for (int i = 0; i < 33; i++)
            {
                m[0][i] = Mat("SkinBody_" + (i + 1));
                m[1][i] = Mat("SkinHead_" + (i + 1));
            }
            string[] bars = { "FriendBlood", "FriendName", "EnemyBlood", "EnemyName" };
            for (int i = 0; i < 4; i++)
            {
                m[2][i] = Mat(bars[i]);
            }
            for (int i = 0; i < 21; i++)
            {
                m[3][i] = Mat("Lv_" + i);
            }
            return m;
        }

        static Material Mat(string name)
        {
            Material m = new Material();
            m.name = name;
            return m;
        }

        /// <summary>
        /// An avatar prefab: NetPlayerController with the body it moves, the arm it aims, the parts
        /// it dresses in the skin, the blood bar, the weapon manager and the sounds.
        /// </summary>
        static GameObject Avatar(string name, Material[][] materials)
        {
            GameObject root = Prefab(name);
            Add<AudioSource>(root);
            NetPlayerController net = Add<NetPlayerController>(root);
            GameObject model = Obj("GameObject", root);
            GameObject arm = Obj("1_3", model);
            GameObject hand = Rend("handright_Animation", Obj("handrightup", arm));
            GameObject animated = Obj("EnemyAnimation", model);
            GameObject head = Rend("head", Obj("1_1", animated));
            Rend("hat", head);
            Rend("trunk", Obj("1_2", animated));
            Rend("legright", Obj("1_4", animated));
            Rend("legleft", Obj("1_005", animated));
            Rend("handleft", Obj("1_006", animated));
            GameObject bar = Obj("BloodBar", root);
            foreach (string part in new[] { "blood", "Name", "Lv" })
            {
                Rend(part, bar);
            }
            Add<AudioSource>(Obj("walkAudio", Obj("Audio", root)));
            Obj("WeaponManager", root);

            net.bodyTransform = model.transform;
            net.gunTransform = arm.transform;
            net.AnimationObject = Add<Animation>(animated).transform;
            net.handAnimationObject = Add<Animation>(hand).transform;
            net.synFirePoint = Obj("FirePoint", root).transform;
            net.bodyDamageCollider = Obj("BodyDamageCollider", root);
            net.skinMaterials = materials[0];
            net.toukuiskinMaterials = materials[1];
            net.bloodAndNameMaterials = materials[2];
            net.LvMaterials = materials[3];
            return root;
        }

        static GameObject Rend(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            Add<Renderer>(go);
            return go;
        }

        /// <summary>
        /// The finger follower (MoveToFinger, Camera.main), the tap and long-press triggers, the prop
        /// bullets (PropLogic: the four "PropBullet/N/PropBulletPosition" points and the prefab, which
        /// PropsRotation turns), UnloadResource with blank placeholders of what it unloads (the sounds
        /// PlayerLogic plays, the avatars' animations and mesh), and locally CNRLobby.
        /// </summary>
        static void TouchAndProps(bool local)
        {
            Add<MoveToFinger>(Obj("MoveToFinger"));
            GameObject triggers = Obj("TBTriggers");
            Add<TBTap>(triggers);
            Add<TBLongPress>(triggers);

            GameObject props = Obj("PropBullet");
            Vector3[] points = { new Vector3(-15, 1, 0), new Vector3(15, 1, 0), new Vector3(0, 1, -15), new Vector3(0, 1, 15) };
            for (int i = 1; i <= 4; i++)
            {
                Obj("PropBulletPosition", Obj(i.ToString(), props)).transform.position = points[i - 1];
            }
            GameObject bullet = Prefab("PropBulletItem");
            Add<PropsRotation>(bullet);
            Add<PropLogic>(props).goPropBullet = bullet;

            Add<UnloadResource>(Obj("UnloadResource"));
            foreach (string clip in new[] { "EnemyDieAudio", "BulletHitAudio", "headshotKill" })
            {
                new AudioClip().name = clip;
            }
            foreach (string clip in new[] { "walkway", "Fire_dao_1", "dead", "pushuphand", "deadtoalive" })
            {
                new AnimationClip().name = clip;
            }
            new Mesh().name = "NetPlayer";

            if (local)
            {
                Add<CNRLobby>(Obj("CNRLobby"));
            }
        }
    }
}
