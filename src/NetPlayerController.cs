/*
 * Drives a networked player's avatar from a PlayerInfo snapshot set through SetMyInfo. Each frame,
 * Update calls UpdateMySelf, which copies the weapon, rotations, status and position from pInfo
 * onto the transforms. Update then reacts to the status: walk and knife animations, a one-time
 * death or revive sequence, fire broadcasts, weapon switching and the fire point. Death and revive
 * are found by comparing mOldStatus with mCurStatus, and mOldStatus is only set at the end of
 * Update, so each transition is seen on the single frame the status changes. The weapon manager
 * child gets the player id, gun levels and weapon slot by SendMessage.
 */
using UnityEngine;

[System.Serializable]
public class NetPlayerController : MonoBehaviour
{
    public Transform bodyTransform;
    public Transform gunTransform;
    public Quaternion baseRotation;

    public Transform AnimationObject;
    public Transform handAnimationObject;

    public PlayerInfo pInfo;

    private GameObject goIsOnfireOnline;
    public Transform synFirePoint;
    public GameObject myWeaponManager;

    /// <summary>
    /// Local rotation of the hand's grandparent, cached in Awake and reapplied relative to the root
    /// when the player dies.
    /// </summary>
    public Quaternion handDefaultRotation;
    public GameObject bodyDamageCollider;

    /// <summary>
    /// Parallel to toukuiskinMaterials: Start scans the first 33 entries here and, on a name match
    /// at index i, uses toukuiskinMaterials[i] for the hat, so both arrays need aligned entries.
    /// </summary>
    public Material[] skinMaterials;

    public Material[] toukuiskinMaterials;

    /// <summary>
    /// Four entries: 0 and 1 are the blood bar and name for teammates of the local player, 2 and 3
    /// are for opponents.
    /// </summary>
    public Material[] bloodAndNameMaterials;
    private GameObject bloodColor;
    private GameObject nameColor;
    private GameObject Lv;
    /// <summary>
    /// Indexed by this player's position in otherPlayersInfoList plus one, so it needs one more
    /// entry than that list.
    /// </summary>
    public Material[] LvMaterials;
   
    private AudioSource walkAudioSource;
    /// <summary>
    /// Shifts the root's yaw by the gap between the wanted yaw and the body's current yaw, minus 90
    /// degrees; e.g. root 0, body 30, received 150 gives root 0 - 30 + 150 - 90 = 30, which turns
    /// the body to 60.
    /// </summary>
    public void SetBodyRotation(Quaternion rotate)
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - bodyTransform.eulerAngles.y + rotate.eulerAngles.y - 90, transform.eulerAngles.z);
    }
    /// <summary>
    /// Moves the root so that bodyTransform ends up at pos raised by 0.233; e.g. root at y 0, body
    /// at y 1 and pos y 1 give root y 0 - 1 + 1 + 0.233 = 0.233.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        //尝试网络不同步让对方死亡后再立即复活看到的有移动效果 2013-07-26
        if (CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.AirPlay)
        {
            // In AirPlay mode a dead player stays put, and a living one snaps straight to the
            // target every frame with no smoothing.
            if (mCurStatus == PlayerStatus.dead)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x - bodyTransform.position.x + pos.x, transform.position.y - bodyTransform.position.y + pos.y +0.233f, transform.position.z - bodyTransform.position.z + pos.z);
            }
        }
        else
        {
            // Outside AirPlay, a dead player's position is written back unchanged, so received
            // positions are ignored and the body stays where it fell.
            if (mCurStatus == PlayerStatus.dead)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                // On the first frame after a revive, mOldStatus is still dead because Update sets
                // it last, so the avatar jumps to the new spot instead of sliding from where it
                // died.
                if (mOldStatus == PlayerStatus.dead && mCurStatus != PlayerStatus.dead)
                {
                    transform.position = new Vector3(transform.position.x - bodyTransform.position.x + pos.x, transform.position.y - bodyTransform.position.y + pos.y + 0.233f, transform.position.z - bodyTransform.position.z + pos.z);
                }
                else
                {
                    Vector3 targetPos = new Vector3(transform.position.x - bodyTransform.position.x + pos.x, transform.position.y - bodyTransform.position.y + pos.y +0.233f, transform.position.z - bodyTransform.position.z + pos.z);
                    // Otherwise it eases toward the target: at 60 fps Time.deltaTime * 8 is about
                    // 0.13, closing roughly 13% of the gap per frame; a frame of 0.125 s or longer
                    // makes the factor 1 and snaps.
                    transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 8);
                }
            }
        }
    }
    /// <summary>
    /// Only the pitch is taken, with its sign flipped: a received x of 10 degrees sets the gun's x
    /// to -10, which Unity reads back as 350; the gun's own y and z are kept.
    /// </summary>
    public void SetGunRotation(Quaternion rotate)
    {
        gunTransform.eulerAngles = new Vector3(-rotate.eulerAngles.x, gunTransform.eulerAngles.y, gunTransform.eulerAngles.z);
    }

    public WeaponType mOldWeapon = WeaponType.Deagle;
    public WeaponType mCurWeapon = WeaponType.Deagle;
    public void SetWeaponType(WeaponType wType)
    {
        mCurWeapon = wType;
    }

    /// <summary>
    /// mCurStatus holds this frame's status from pInfo, and mOldStatus holds the previous frame's
    /// until the end of Update; the pair drives death and revive handling and the position snap.
    /// </summary>
    public PlayerStatus mOldStatus = PlayerStatus.idle;
    public PlayerStatus mCurStatus = PlayerStatus.idle;
    public void SetPlayerStatus(PlayerStatus status)
    {
        mCurStatus = status;
    }

    public void SetMyInfo(PlayerInfo pI)
    {
        pInfo = pI;
    }
    /// <summary>
    /// The dead check runs before SetPlayerStatus, so it sees last frame's status: rotations still
    /// update on the frame a death arrives and resume only the frame after a revive.
    /// SetPlayerStatus must come before SetPosition, which compares the new mCurStatus with
    /// mOldStatus.
    /// </summary>
    public void UpdateMySelf()
    {
        SetWeaponType(pInfo.mWeaponType);
        if (mCurStatus != PlayerStatus.dead)
        {
            SetGunRotation(pInfo.mGunRotation);
            SetBodyRotation(pInfo.mBodyRotation);
        }
        SetPlayerStatus(pInfo.mStatus);
        SetPosition(pInfo.mPosition);
    }
    /// <summary>
    /// Sends the damage only to the peer whose id is pInfo.mId, as local id, '@' and the amount;
    /// e.g. local id abc and 25 damage give "abc@25".
    /// </summary>
    public void OnDamaged(int damage)
    {
        //通知玩家掉血
        CNRMultiplayerManager.mInstance.sendMessageToPeersAdapt(new string[]{pInfo.mId }, "ExampleCharacter", "PlayerDamageStrOnline",CNRMultiplayerManager.mInstance.myPlayerInfo.mId + '@' + damage.ToString(), false);
    }
    /// <summary>
    /// Creates a blank PlayerInfo, so anything sent here carries its defaults: id "null" and gun
    /// levels "1_1_1_1". The weapon manager child is looked up only when none was assigned; if one
    /// was assigned, Start is the first to message it.
    /// </summary>
    void Awake()
    {
        handDefaultRotation = handAnimationObject.parent.parent.transform.localRotation;
        goIsOnfireOnline = GameObject.Find("IsFireOnline");
        goIsOnfireOnline.renderer.enabled = false;
        pInfo = new PlayerInfo();
        if (myWeaponManager == null)
        {
            myWeaponManager = transform.Find("WeaponManager").gameObject;
            myWeaponManager.SendMessage("SetMyTag", pInfo.mId, SendMessageOptions.DontRequireReceiver);
            myWeaponManager.SendMessage("SetGunLv", pInfo.mGunLv_MP5KA4.ToString() + '_' + pInfo.mGunLv_STW25.ToString() + '_' + pInfo.mGunLv_Deagle.ToString() + '_' + pInfo.mGunLv_M87T.ToString(), SendMessageOptions.DontRequireReceiver);
        }
        
    }
  // Use this for initialization
    void Start()
    {
        baseRotation = gunTransform.rotation;
        // Resends tag and gun levels from pInfo as it stands now, so an inspector-assigned weapon
        // manager also gets them.
        myWeaponManager.SendMessage("SetMyTag", pInfo.mId, SendMessageOptions.DontRequireReceiver);
        myWeaponManager.SendMessage("SetGunLv", pInfo.mGunLv_MP5KA4.ToString() + '_' + pInfo.mGunLv_STW25.ToString() + '_' + pInfo.mGunLv_Deagle.ToString() + '_' + pInfo.mGunLv_M87T.ToString(), SendMessageOptions.DontRequireReceiver);

        GSkinItemInfo data = GrowthManagerKit.GetSkinItemInfoByName(pInfo.mSkinName);
        // Looks for the skin whose body material name equals one of the first 33 skinMaterials;
        // the matching index paints six body parts and the hat, and with no match the prefab's
        // materials stay.
        for (int i = 0; i < 33; i++)
        {
            

            if (data.mBodyMaterialName == skinMaterials[i].name)
            {
                transform.Find("GameObject/1_3/handrightup/handright_Animation").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_1/head").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_2/trunk").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_4/legright").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_005/legleft").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_006/handleft").gameObject.renderer.material = skinMaterials[i];
                    transform.Find("GameObject/EnemyAnimation/1_1/head/hat").gameObject.renderer.material = toukuiskinMaterials[i];
                break;
            }
        }

        bloodColor = transform.Find("BloodBar/blood").gameObject;
        nameColor = transform.Find("BloodBar/Name").gameObject;
        Lv = transform.Find("BloodBar/Lv").gameObject;

        if (pInfo.mTeam == CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam)
        {
            bloodColor.renderer.material = bloodAndNameMaterials[0];
            nameColor.renderer.material = bloodAndNameMaterials[1];
        }
        else
        {
            bloodColor.renderer.material = bloodAndNameMaterials[2];
            nameColor.renderer.material = bloodAndNameMaterials[3];
        }

        walkAudioSource = transform.Find("Audio/walkAudio").gameObject.GetComponent<AudioSource>();

        // Finds this player's slot in otherPlayersInfoList; index i picks LvMaterials[i + 1], and
        // a rank texture RankLogo/Rank_<mLv> is loaded only for levels 1 to 100, e.g. level 7
        // loads Rank_7. A player missing from the list keeps the default level material.
        for (int i = 0; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length; i++)
        {
            if (pInfo.mId == CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mId)
            {
                Lv.renderer.material = LvMaterials[i + 1];
                for (int k = 1; k < 101; k++)
                {
                    if (pInfo.mLv == k)
                    {
                        Lv.renderer.material.mainTexture = Resources.Load("RankLogo/Rank_" + k.ToString()) as Texture;
                        break;
                    }
                }
                break;
            }
        }
    }
    public GameObject myWeapon;
    // Update is called once per frame
    void Update()
    {

        // Runs first so every check below sees this frame's status and weapon.
        UpdateMySelf();

        if (pInfo.mTeam == CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam)
        {
            // Materials are swapped only when the team relation changes; Contains is used because
            // the name read back from renderer.material can carry an added instance suffix.
            if (!bloodColor.renderer.material.name.Contains(bloodAndNameMaterials[0].name))
            {
                bloodColor.renderer.material = bloodAndNameMaterials[0];
                nameColor.renderer.material = bloodAndNameMaterials[1];
            }
        }
        else
        {
            if (!bloodColor.renderer.material.name.Contains(bloodAndNameMaterials[2].name))
            {
                bloodColor.renderer.material = bloodAndNameMaterials[2];
                nameColor.renderer.material = bloodAndNameMaterials[3];
            }
        }
        //每16帧更新一次自己的tag信息.
        if (Time.frameCount % 16 == 0)
        {
            myWeaponManager.SendMessage("SetMyTag", pInfo.mId, SendMessageOptions.DontRequireReceiver);
        }
        // Walking plays the walk cycle every frame and the footstep sound on frames divisible by
        // 20, about three times a second at 60 fps; firing also uses the walk cycle.
        if (mCurStatus ==  PlayerStatus.walk)
        {
            AnimationObject.animation.Play("walkway");
            if (Time.frameCount % 20 == 0)
            {
                walkAudioSource.Play();
            }
        }
        else if (mCurStatus == PlayerStatus.fire ||mCurStatus ==  PlayerStatus.knifeFire)
        {
            AnimationObject.animation.Play("walkway");
        }
        if (mCurStatus == PlayerStatus.knifeFire)
        {
            // The knife swing is held back while the revive animation is still playing on the
            // hand.
            if (!handAnimationObject.animation.IsPlaying("deadtoalive"))
            {
                handAnimationObject.animation.Play("Fire_dao_1");
            }
        }
        //人物死亡判定; 死亡后状态自动 mOldStatus =  PlayerStatus.dead;
        if (mOldStatus !=  PlayerStatus.dead && mCurStatus == PlayerStatus.dead)
        {
            // Runs once on the frame the status turns dead: both animations restart on the death
            // clip, the hand rig's world rotation is reset to the root rotation times the cached
            // local rotation, the death sound plays and the body damage collider is disabled.
            AnimationObject.animation.Stop();
            handAnimationObject.animation.Stop();
            AnimationObject.animation.Play("dead");
            handAnimationObject.parent.parent.transform.rotation = transform.rotation * handDefaultRotation;
            handAnimationObject.animation.Play("dead");
            audio.Play();
            bodyDamageCollider.SetActive(false);
        }
        //人物复活判定 mOldStatus =  PlayerStatus.dead;
        if (mOldStatus == PlayerStatus.dead && mCurStatus != PlayerStatus.dead)
        {
            // Runs once on the frame the status leaves dead, playing the get-up clips and
            // re-enabling the damage collider.
            AnimationObject.animation.Stop();
            handAnimationObject.animation.Stop();
            AnimationObject.animation.Play("pushuphand");
            handAnimationObject.animation.Play("deadtoalive");
            bodyDamageCollider.SetActive(true);
            
        }
        //开火状态下每帧都广播一次开火
        if (pInfo.mStatus == PlayerStatus.fire)
        {
            onFire();
        }
        //每帧都切换一次武器
        switchWeapon(mCurWeapon);
        mOldWeapon = mCurWeapon;

        //更新当前玩家开火点
        SynLocalFirePointPos();

         
        // Must stay last: moved earlier, mOldStatus would equal mCurStatus during the checks
        // above, so death, revive and the revive snap would never trigger.
        mOldStatus = mCurStatus;
    }
    /// <summary>
    /// Maps the weapon type to a slot number in the weapon manager. Slots do not follow enum order
    /// (STW_25 is 2, M87T is 3), and any unlisted type falls back to slot 0 like Deagle. The slot
    /// is sent every frame, even when the weapon is unchanged.
    /// </summary>
    void switchWeapon(WeaponType weaponType)
    {
        int slot = 0;
        switch (weaponType)
        {
            case WeaponType.Deagle:
                slot = 0; break;
            case WeaponType.M67:
                slot = 1; break;
            case WeaponType.M87T:
                slot = 3; break;
            case WeaponType.MP5KA4:
                slot = 4; break;
            case WeaponType.RPG:
                slot = 5; break;
            case WeaponType.STW_25:
                slot = 2; break;
            case WeaponType.BallisticKnife:
                slot = 6; break;
            case WeaponType.AWP:
                slot = 7; break;
            case WeaponType.G36K:
                slot = 8; break;
            case WeaponType.GLOCK21:
                slot = 9; break;
            case WeaponType.MP5KA5:
                slot = 10; break;
            case WeaponType.UZI:
                slot = 11; break;
            case WeaponType.M249:
                slot = 12; break;
            case WeaponType.MilkBomb:
                slot = 13; break;
            case WeaponType.CandyRifle:
                slot = 14; break;
            case WeaponType.ChristmasSniper:
                slot = 15; break;
            case WeaponType.GingerbreadBomb:
                slot = 16; break;
            case WeaponType.GingerbreadKnife:
                slot = 17; break;
            case WeaponType.SantaGun:
                slot = 18; break;
            case WeaponType.AUG:
                slot = 19; break;
            case WeaponType.M3:
                slot = 20; break;
            default:
                slot = 0; break;
        }
        myWeaponManager.SendMessage("SwitchWeaponOnline", slot, SendMessageOptions.DontRequireReceiver);
    }

  
    void onFire()
    {
        // Sends FireOnline to this object and every child, so any weapon component below can
        // react; nothing fails if none handles it.
        gameObject.BroadcastMessage("FireOnline", SendMessageOptions.DontRequireReceiver);
    }

  
    //更新当前玩家开火点 2013-07-28
    void SynLocalFirePointPos()
    {
        // Copies the received fire point world position directly, with no smoothing.
        synFirePoint.position = pInfo.mFirePointPos;
    }
}
