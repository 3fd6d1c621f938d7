using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// MultiplayerSelect: the lobby. The director's buttons are `call MultiplayerSelectDirector
    /// &lt;Method&gt; [argument]`; the region boxes, the mode boxes and the room rows take `click`;
    /// the search, room-name and nickname inputs take `type`. Rooms come from the server (`room`).
    /// </summary>
    public static class MultiplayerSelectScene
    {
        public static void Build()
        {
            // Made first, so its Start (which names a blank room) runs before the inputs' Start.
            GameObject director = Obj("MultiplayerSelectDirector");
            MultiplayerSelectDirector msd = Add<MultiplayerSelectDirector>(director);
            CNRConnectMenu menu = Add<CNRConnectMenu>(director);
            msd.connectMenu = menu;
            // The sizes that the room-create panel offers are listed (the inspector's value).
            menu.playerLimitArray = new int[] { 2, MultiplayerSelectDirector.MAX_PLAYER_NUM };
            foreach (WWServerList server in new[] { WWServerList.Default, WWServerList.US, WWServerList.EU, WWServerList.ASIA, WWServerList.JP })
            {
                GameObject box = Obj("Checkbox(" + server + ")", director);
                Add<UICheckbox>(box);
                Add<ServerSelectCheckBox>(box).mServertag = server;
            }

            GameObject choice = Obj("Panel(Choice)");
            Add<NickNameInputSynInMenu>(Label("Label(NickName)", choice).gameObject);

            GameObject local = Obj("Panel(Local)");
            msd.mLWFMapUITexture = Add<UITexture>(Obj("Texture(LWFMap)", local));

            GameObject worldWide = Obj("Panel(WorldWide)");
            GameObject roomChoice = Obj("Panel(RoomChoice)", worldWide);
            menu.connectingLabel = Label("Label(Connecting)", roomChoice);
            menu.searchInputLabel = Label("Label(Search)", roomChoice);
            msd.mJoinTipsLabel = Label("Label(JoinTips)", roomChoice);

            GameObject roomCreate = Obj("Panel(RoomCreate)", worldWide);
            msd.mWWMapUITexture = Add<UITexture>(Obj("Texture(WWMap)", roomCreate));
            msd.mMaxNumLabel = Label("Label(MaxPlayers)", roomCreate);
            foreach (GrowthGameModeTag mode in new[] { GrowthGameModeTag.tTeamDeathMatch, GrowthGameModeTag.tStronghold, GrowthGameModeTag.tKillingCompetition })
            {
                GameObject box = Obj("Checkbox(" + mode.ToString().Substring(1) + ")", roomCreate);
                Add<UICheckbox>(box);
                Add<ModeSelectCheckBox>(box).mModeTag = mode;
                if (mode == GrowthGameModeTag.tTeamDeathMatch)
                {
                    msd.mModeCheckBoxTDM = box;
                }
                else if (mode == GrowthGameModeTag.tStronghold)
                {
                    msd.mModeCheckBoxSH = box;
                }
            }
            Add<RoomNameInputSynInMenu>(Label("Label(RoomName)", roomCreate).gameObject);

            GameObject loading = Obj("Panel(Loading)");
            msd.mLoadingLabel = Label("Label(Loading)", loading);
            msd.mTipsLabel = Label("Label(Tips)", loading);

            // The scroll view of room rows; CNRConnectMenu.Awake and each row's Start find "View Camera".
            GameObject roomList = Obj("Panel(RoomList)");
            Add<UIDraggableCamera>(Obj("View Camera", roomList));
            menu.roomObjParent = Add<UITable>(Obj("Table(Rooms)", roomList)).transform;

            GameObject room = Prefab("Room");
            CNRRoomInfo info = Add<CNRRoomInfo>(room);
            Add<UIDragCamera>(room);
            info.mapNameLabel = Label("Label(Map)", room);
            info.roomNameLabel = Label("Label(Room)", room);
            info.PlayerNumberLabel = Label("Label(Players)", room);
            info.mapLogoSprite = Sprite("Sprite(Map)", room);
            info.modeLogoSprite = Sprite("Sprite(Mode)", room);
            menu.roomPrefab = room;

            msd.mUIRootChoice = choice;
            msd.mUIRootLocal = local;
            msd.mUIRootWorldWide = worldWide;
            msd.mUIRootLoading = loading;
            msd.mRoomChoicePanel = roomChoice;
            msd.mRoomCreatePanel = roomCreate;
            msd.mRoomScrollViewRoot = roomList;
            msd.TweenAlphaObj = new TweenAlpha[0];
            // The ten map previews (ToWW/LWFNext/PreMap index 0-9: FreeRun3 ... FreeRun12); missing art is blank.
            msd.mWWMapTexture = new Texture2D[10];
            for (int i = 0; i < msd.mWWMapTexture.Length; i++)
            {
                msd.mWWMapTexture[i] = new Texture2D(256, 128);
                msd.mWWMapTexture[i].name = "FreeRun" + (i + 3);
            }
            // Both previews start at the director's first pick, FreeRun3 (FreeRun3_1 online).
            msd.mWWMapUITexture.mainTexture = msd.mLWFMapUITexture.mainTexture = msd.mWWMapTexture[0];
        }
    }
}
