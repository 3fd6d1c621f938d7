/*
 * Drives the local player's life cycle: health, deaths, respawn, armor and kill rewards. Damage
 * arrives through PlayerDamage, PlayerDamageOnline or PlayerDamageStrOnline, and each of them only
 * lowers blood. Update notices blood at or below zero on the next frame, marks the death, uses up
 * one of PeopleNum and either ends the game or starts the five-second respawn coroutine. The
 * countdown label is driven from lastDateTime while bDied is set. In online play, a killing hit
 * sends AddOneKill to the attacker's peer, which applies streak prompts, statistics, experience
 * and coins there. mInstance gives other scripts access to the single live player.
 */
using UnityEngine;
using System.Collections;

public class PlayerLogic : MonoBehaviour
{
	/// <summary>
	/// Lives left outside LocalOnline. It starts at 10, so the tenth death leaves 0 and the
	/// eleventh drives it to -1, which triggers game over.
	/// </summary>
	public int PeopleNum;
	public WeaponType mWeaponType = WeaponType.Deagle;
	public int blood;
	public System.DateTime lastDateTime;
	public int killedNum;//杀死敌人数量
	public int deadNum;//被杀数量

	public Transform playerBot;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy only if it still points at this object, so a newer
	/// player registered in its place is not wiped.
	/// </summary>
	public static PlayerLogic mInstance = null;
	private Vector3 playerPositon;
	private GameObject goSeconds;
	public bool bDied;
	public GameObject goDied;
	
	public PlayerStatus mStatus;//角色的状态 缺省状态为具备攻击的状态
	private AudioSource audioEnemyDie;
	private AudioSource audioBulletHit;
	/// <summary>
	/// This attribute is mainly used for Local online camera
	/// </summary>
	public Vector3 mFirePointPos = Vector3.zero;

	private AudioSource twoKill;
	private AudioSource fourKill;
	private AudioSource sixKill;
	private AudioSource eightKill;
	private AudioSource tenKill;
	private AudioSource headShotKill;

	/// <summary>
	/// Kills since the last death. It is reset on every death and drives the streak prompts in
	/// AddOneKill.
	/// </summary>
	private int killNumNoDie = 0;

	/// <summary>
	/// Counts down the headshot-protection window by the frame time. Update calls it each frame,
	/// and the value stops at or just below zero.
	/// </summary>
	public void IgnoreHeadshotTimeCacheChk(float deltaTime)
	{
		if(ignoreHeadshotTimeCache > 0f)
		{
			ignoreHeadshotTimeCache -= deltaTime;
		}
	}

	private float headRate;
	private float bodyRate;
	private GameObject UIGameSceneDirectorForArmAndBlood;
	
	/// <summary>
	/// Seconds left in which any further hit above 500 damage costs only 5 blood.
	/// PlayerDamageStrOnline sets it to 0.5 after armor blocks a headshot.
	/// </summary>
	private float ignoreHeadshotTimeCache;

	public void GetMyFirePointPosOnline(Vector3 pos)
	{
		mFirePointPos = pos;
	}
	
	void Awake ()
	{
		mInstance = this;
		this.PeopleNum = 10;
		this.blood = 100;
		this.killedNum = 0;
		this.killNumNoDie = 0;
		// Awake needs objects named Seconds, EnemyDieAudio, BulletHitAudio, headshotKill and
		// IsDied in the scene, and stops with an exception if any one is absent.
		this.goSeconds = GameObject.Find("Seconds");
		this.bDied = false;
		goSeconds.GetComponent<UILabel>().text = string.Empty;
		this.lastDateTime = System.DateTime.Now;
		this.audioEnemyDie = GameObject.Find("EnemyDieAudio").GetComponent<AudioSource>();
		this.audioBulletHit = GameObject.Find("BulletHitAudio").GetComponent<AudioSource>();
		this.headShotKill = GameObject.Find("headshotKill").GetComponent<AudioSource>();
		this.goDied = GameObject.Find("IsDied");
		this.goDied.renderer.enabled = this.bDied;
		this.mStatus = PlayerStatus.idle;
		this.mFirePointPos = Vector3.zero;
	}
	
	void OnDestroy ()
	{
		// Keeps the highest death count of any round in the growth statistics, never lowering the
		// stored value.
		int savedMaxDead = GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tMaxDeadOneRound);
		int maxDead = System.Math.Max(savedMaxDead, deadNum);
		GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tMaxDeadOneRound, maxDead);

		if(PlayerLogic.mInstance == this)
		{
			PlayerLogic.mInstance = null;
		}
	}
	
	public Vector3 GetSpawnPlayerPosition()
	{
		Vector3 pos = Vector3.zero;
		// The integer overload of Random.Range excludes its upper bound, so num is 1 to 4.
		int num = Random.Range(1, 5);
		switch (num)
		{
		case 1:
			pos = GameObject.Find("SpawnList/Position1").transform.position;
			break;
		case 2:
			pos = GameObject.Find("SpawnList/Position2").transform.position;
			break;
		case 3:
			pos = GameObject.Find("SpawnList/Position3").transform.position;
			break;
		case 4:
			pos = GameObject.Find("SpawnList/Position4").transform.position;
			break;
		default:
			pos = GameObject.Find("SpawnList/Position1").transform.position;
			break;
		}
		return pos;
	}
	void Start ()
	{
		this.RandomPosition();
		//GingerBreadKnife and BallisticKnife only could be used in FreeRun7
		if(Application.loadedLevelName == "FreeRun7" || Application.loadedLevelName == "FreeRun7_1")
		{
			// This knife choice holds only until the first Update, which sets mWeaponType again
			// from NGUI.mInstance.curWeapon.
			if(UnityEngine.PlayerPrefs.GetInt("GingerbreadKnife",0) >= 1)
			{
				this.mWeaponType = WeaponType.GingerbreadKnife;
			}
			else
			{
				this.mWeaponType = WeaponType.BallisticKnife;
			}
		}
		
		this.UIGameSceneDirectorForArmAndBlood = GameObject.Find("UIGameSceneDirector");
		
		// These handlers are removed again in OnDisable.
		UIGameSceneDirector.OnMediKit += OnMediKit;
		UIGameSceneDirector.OnAddArmor += OnAddArmor;

		UIMenuDirector.OnSoundSetting += OnSoundSetting;


		// When sound effects are off, the AudioListenerControl child is moved 10000 units up.
		// OnSoundSetting moves it between that height and 2 units as the setting changes.
		if (UnityEngine.PlayerPrefs.GetInt("IsSoundEffectEnabled", 1) == 0) {
			this.transform.Find("AudioListenerControl").localPosition = new Vector3(0f, 10000f, 0f);
		}
	}
	
	void Update ()
	{
		IgnoreHeadshotTimeCacheChk(Time.deltaTime);
		//for it's possible that some players leave the game, we assign the PeopleNum to 10.
		if(Game.mInstance.gameMode == Game.Mode.LocalOnline)
		{
			// PeopleNum is put back to 10 before the death check, so in LocalOnline it drops to 9
			// at most and game over is never reached here.
			this.PeopleNum = 10;
		}
		// The bDied guard makes this run once per death even though blood stays at zero until the
		// respawn.
		if (!this.bDied && this.blood <= 0)
		{
			this.playPlayerDieAudio();

			this.blood = 0;
			this.bDied = true;
			goDied.renderer.enabled = this.bDied;
			base.gameObject.GetComponent<CharacterController>().enabled = false;
			this.PeopleNum--;
			this.deadNum++;
			killNumNoDie = 0;

			// Example: with 0 lives left, a death makes PeopleNum -1. It is clamped to 0 and game
			// over fires with no respawn.
			if (PlayerLogic.mInstance.PeopleNum < 0)
			{
				PlayerLogic.mInstance.PeopleNum = 0;
				UIMenuDirectorExt.mInstance.GameOverEvent();
				return;
			}
			else
			{
				StartCoroutine(waitForGeneratePlayer(5));
				// The death time is the start point that countdown measures from.
				lastDateTime = System.DateTime.Now;
			}

		}

		if (bDied)
		{
			countdown();
		}

		// Maps the weapon name NGUI reports each frame to WeaponType. "Blaser R93" maps to AWP,
		// "STW-25" maps to STW_25, and any name not listed falls back to Deagle.
		switch (NGUI.mInstance.curWeapon)
		{
		case "Deagle":
			mWeaponType = WeaponType.Deagle;
			break;
		case "M67":
			mWeaponType = WeaponType.M67;
			break;
		case "M87T":
			mWeaponType = WeaponType.M87T;
			break;
		case "MP5KA4":
			mWeaponType = WeaponType.MP5KA4;
			break;
		case "RPG":
			mWeaponType = WeaponType.RPG;
			break;
		case "STW-25":
			mWeaponType = WeaponType.STW_25;
			break;
		case "BallisticKnife":
			mWeaponType = WeaponType.BallisticKnife;
			break;
		case "Blaser R93":
			mWeaponType = WeaponType.AWP;
			break;
		case "G36K":
			mWeaponType = WeaponType.G36K;
			break;
		case "GLOCK21":
			mWeaponType = WeaponType.GLOCK21;
			break;
		case "MP5KA5":
			mWeaponType = WeaponType.MP5KA5;
			break;
		case "UZI":
			mWeaponType = WeaponType.UZI;
			break;
		case "MilkBomb":
			mWeaponType = WeaponType.MilkBomb;
			break;	
		case "M249":
			mWeaponType = WeaponType.M249;
			break;
		case "CandyRifle":
			mWeaponType = WeaponType.CandyRifle;
			break;
		case "ChristmasSniper":
			mWeaponType = WeaponType.ChristmasSniper;
			break;
		case "GingerbreadBomb":
			mWeaponType = WeaponType.GingerbreadBomb;
			break;
		case "GingerbreadKnife":
			mWeaponType = WeaponType.GingerbreadKnife;
			break;
		case "SantaGun":
			mWeaponType = WeaponType.SantaGun;
			break;
		case "AUG":
			mWeaponType = WeaponType.AUG;
			break;
		case "M3":
			mWeaponType = WeaponType.M3;
			break;
		default :
			mWeaponType = WeaponType.Deagle;
			break;
		}
	}
	
	/// <summary>
	/// Finds the whole seconds elapsed since lastDateTime and shows the seconds remaining out of
	/// five, clearing the label once five seconds have passed.
	/// </summary>
	public void countdown()
	{
		System.DateTime NTime = System.DateTime.Now;
		
		System.TimeSpan fromTicks = new System.TimeSpan(lastDateTime.Ticks);
		System.TimeSpan toTicks = new System.TimeSpan(NTime.Ticks);
		
		System.TimeSpan diffTicks = toTicks.Subtract(fromTicks).Duration();
		
		// Example: 2.7 s after death, Seconds is 2 and the label reads "3".
		if (diffTicks.Seconds >= 5)
		{
			goSeconds.GetComponent<UILabel>().text = string.Empty;
		}
		else
		{
			if (diffTicks.Seconds == 0)
			{
				goSeconds.GetComponent<UILabel>().text = "5";
			}
			else if (diffTicks.Seconds == 1)
			{
				goSeconds.GetComponent<UILabel>().text = "4";
			}
			else if (diffTicks.Seconds == 2)
			{
				goSeconds.GetComponent<UILabel>().text = "3";
			}
			else if (diffTicks.Seconds == 3)
			{
				goSeconds.GetComponent<UILabel>().text = "2";
			}
			else if (diffTicks.Seconds == 4)
			{
				goSeconds.GetComponent<UILabel>().text = "1";
			}
		}
	}

	public void playPlayerDieAudio()
	{
		this.audioEnemyDie.Play();
	}
	
	public void playBulletHitAudio()
	{
		this.audioBulletHit.Play();
	}


	/// <summary>
	/// Keeps mStatus dead for the delay, then moves the player, turns the controller back on,
	/// restores 100 blood, clears bDied and hides the death marker and countdown label.
	/// </summary>
	IEnumerator waitForGeneratePlayer(int seconds)
	{
		this.mStatus = PlayerStatus.dead;
		yield return new WaitForSeconds(seconds);

		if(Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.LocalOnline)
		{
			RandomPosition();
		}
		else
		{
			// Spawn_1 to Spawn_5. If the chosen object does not exist, the player stays where it
			// died.
			int spawnIndex = Random.Range (1,6);
            if (GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			    this.transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
		
		}
		this.mStatus = PlayerStatus.idle;
		base.gameObject.GetComponent<CharacterController>().enabled = true;
		
		this.blood = 100;
		bDied = false;
		
		goDied.renderer.enabled = bDied;
		
		goSeconds.GetComponent<UILabel>().text = string.Empty;
		
		
	}
	
	/// <summary>
	/// Chooses a spawn point by game mode. LocalOnline uses team-specific points 1 to 4, Team mode
	/// uses Spawn_1 or Spawn_2, and every other mode uses Spawn_1 to Spawn_5.
	/// </summary>
	public void RandomPosition ()
	{
		int spawnIndex = 1;
		if(Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.LocalOnline)
		{
			//线上模式下人物初始化位置处理
			spawnIndex = Random.Range (1,5);
			// Cops use the Spawn_1_n set and the other team uses Spawn_2_n. This branch has no
			// null check, unlike the others.
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
			{
				this.transform.position = GameObject.Find("Spawn_1_" + spawnIndex.ToString()).transform.position;
			}
			else
			{
				this.transform.position = GameObject.Find("Spawn_2_" + spawnIndex.ToString()).transform.position;
			}
		}else if(Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.Team)
		{
			spawnIndex = Random.Range (1,3);
            if (GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			    this.transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;
		}
		else
		{
			spawnIndex = Random.Range (1,6);
		    if (GameObject.Find("Spawn_" + spawnIndex.ToString()) != null)
			    this.transform.position = GameObject.Find("Spawn_" + spawnIndex.ToString()).transform.position;	
		}
	}

	/// <summary>
	/// Offline damage: full amount with no armor, ignored while dead. Death itself is handled by
	/// the next Update.
	/// </summary>
	public void PlayerDamage(int damage){
		if (!this.bDied) {
			this.blood -= damage;
			this.playBulletHitAudio ();
			StartCoroutine (this.DisplayPlayerBlood ());
		}
	}

	/// <summary>
	/// damageInfo is "attackerID@damage". Outside LocalOnline, only the damage part is used,
	/// through PlayerDamage.
	/// </summary>
	public void PlayerDamageStrOnline(string damageInfo)
	{
		string[] sArray = damageInfo.Split('@');
		int damage = int.Parse(sArray[1]);
		string attackerID = sArray[0];
		if(Game.mInstance.gameMode != Game.Mode.LocalOnline)
		{
			this.PlayerDamage(damage);
			return;
		}
		
		// Hits from teammates are dropped entirely.
		bool sameTeam = CNRMultiplayerManager.mInstance.CheckIfInOneTeam(attackerID);
		if(sameTeam == true)
		{
			return ;
		}
		
		 
		if (!this.bDied && this.blood > 0)
		{
			// Armor effect scales with durability. Example: head rates [0.1, 0.5] at durability 50
			// give headRate 0.3.
			if(CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame > 0)
			{
				headRate = Mathf.Lerp(CNRMultiplayerManager.mInstance.myArmorInfo.mHeadshotIgnoreRate[0],
				                            CNRMultiplayerManager.mInstance.myArmorInfo.mHeadshotIgnoreRate[1],
				                      		CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame / 100.0f);

				bodyRate = Mathf.Lerp(CNRMultiplayerManager.mInstance.myArmorInfo.mBodyDamageDefendRate[0],
				                            CNRMultiplayerManager.mInstance.myArmorInfo.mBodyDamageDefendRate[1],
				                            CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame / 100.0f);
			}
			else 
			{
				headRate = 0f;
				bodyRate = 0f;
			}

			// A hit above 500 is treated as a headshot. It costs 5 blood during the protection
			// window, or when the roll beats headRate, which also opens a new 0.5 s window.
			// Otherwise it costs the full damage.
			if (damage > 500){
				float roll = UnityEngine.Random.Range(0f, 1f);
				if(ignoreHeadshotTimeCache > 0)
				{
					blood -= 5;
					GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Headshot Protected!");
				}
				else if(roll < headRate)
				{
					blood -= 5;
					GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Headshot Protected!");
					ignoreHeadshotTimeCache = 0.5f;
				}
				else
				{
					blood -= damage;
				}
			}
			else
			{
				// Example: 40 damage with bodyRate 0.3 deals (int)(40 × 0.7) = 28.
				blood -= (int)(damage * (1 - bodyRate));
			}
			
			// Wear per hit, floored at 0: 1 to 20 damage removes 2, any other value up to 50 (zero
			// and negatives included) removes 5, and above 50 removes 8.
			if(CNRMultiplayerManager.mInstance.myArmorInfo.mIsInAutoSupplyStatus == false)
			{
				if(damage <= 20 && damage > 0)
				{
					CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame = System.Math.Max(CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame - 2,0);
					UIGameSceneDirectorForArmAndBlood.SendMessage("UpdateArmorDurabilityDisplay", CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame,SendMessageOptions.DontRequireReceiver);
				}
				else if(damage <= 50)
				{
					CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame = System.Math.Max(CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame - 5,0);
					UIGameSceneDirectorForArmAndBlood.SendMessage("UpdateArmorDurabilityDisplay", CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame,SendMessageOptions.DontRequireReceiver);
				}
				else if(damage > 50)
				{
					CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame = System.Math.Max(CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame - 8,0);
					UIGameSceneDirectorForArmAndBlood.SendMessage("UpdateArmorDurabilityDisplay", CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame,SendMessageOptions.DontRequireReceiver);
				}
			}

			// Reports the kill only for the hit that took blood from positive to zero or below.
			// That is judged by adding back the raw damage, so later hits while at zero send
			// nothing.
			if (this.blood <= 0 && this.blood + damage > 0)
			{
				this.blood = 0;
				// Calls AddOneKill on the attacker's peer with "myId@damage", the format
				// AddOneKill splits.
				CNRMultiplayerManager.mInstance.sendMessageToPeersAdapt(new string[]{attackerID},"ExampleCharacter","AddOneKill",CNRMultiplayerManager.mInstance.myPlayerInfo.mId+'@'+damage.ToString(), false);
				killNumNoDie = 0;
			}
			
			this.playBulletHitAudio();
			StartCoroutine(this.DisplayPlayerBlood());
		}
	}

	/// <summary>
	/// Runs on the killer's side. It announces the kill, counts it, and grants 2 exp and coins on
	/// Wi-Fi or 3 on cloud play, then updates the streak.
	/// </summary>
	public void AddOneKill(string param)
	{
		string[] sArray = param.Split('@');
		int damage = int.Parse(sArray[1]);
		CNRMultiplayerManager.mInstance.BroadcastKillEventMessageOnlineAdapt(sArray[0]);
		killedNum ++;
		CNRMultiplayerManager.mInstance.SendKillingCompetitionGetMessage();
		
		if(CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.PhotonWifiOnline)
		{
			GrowthManagerKit.AddCharacterExp(2);
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalKillInLocalWifiMultiplayer, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalKillInLocalWifiMultiplayer));
			GrowthManagerKit.AddCoins(2);
		}
		else if(CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.PhotonCloudOnline)
		{
			GrowthManagerKit.AddCharacterExp(3);
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalKillInWorldwideMultiplayer, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalKillInWorldwideMultiplayer));
			GrowthManagerKit.AddCoins(3);
		}
        
		killNumNoDie ++;

		//预判断是否进行爆头处理
		if(damage >= 200)
		{
			// The kill message carries the raw damage of the fatal hit, and 200 or more counts as
			// a headshot kill.
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Headshot!");
			headShotKill.Play();
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalHeadshotKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalHeadshotKill));
		}
        
		// Streak prompts fire only on exactly 2, 4, 6, 8 or 10 kills without dying.
		switch (killNumNoDie)
		{
		case 2:
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Dominating!");
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalTwoKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalTwoKill));
			break;
		case 4:
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Unstoppable!");
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalFourKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalFourKill));
			break;
		case 6:
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Rampage!");
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalSixKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalSixKill));
			break;
		case 8:
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "Monster Kill!");
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalEightKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalEightKill));
			break;
		case 10:
			GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "God Like!");
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalGoldLikeKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalGoldLikeKill));
			break;
        default:
			break;
		}
        
		// Past 10, every kill adds to the God Like statistic, but the prompt shows only on even
		// counts. Example: kill 11 counts silently and kill 12 also prompts.
		if(killNumNoDie > 10)
		{
			if(killNumNoDie % 2 == 0)
			{
				GrowthManagerKit.GenGrowthPromptEvent(GrowthPrometType.Killing, 1, "God Like!");
			}
			GrowthManagerKit.SetFightingStatisticsValue(FightingStatisticsTag.tTotalGoldLikeKill, 1 + GrowthManagerKit.GetFightingStatisticsValue(FightingStatisticsTag.tTotalGoldLikeKill));
		}
	}

	/// <summary>
	/// Online damage sent as a plain number string, applied in full with no armor or team check.
	/// </summary>
	public void PlayerDamageOnline(string damageS){
		if (!this.bDied) {
			int damage = int.Parse(damageS);
			this.blood -= damage;
			this.playBulletHitAudio ();
			StartCoroutine (this.DisplayPlayerBlood ());
		}
	}

	/// <summary>
	/// Shows the PlayerBlood overlay for 0.12 s as a hit flash. Overlapping hits each start their
	/// own coroutine.
	/// </summary>
	IEnumerator DisplayPlayerBlood()
	{
		GameObject.Find ("PlayerBlood").GetComponent<GUITexture>().enabled = true;
		yield return new WaitForSeconds (0.12f);
		GameObject.Find ("PlayerBlood").GetComponent<GUITexture>().enabled = false;
	}

	/// <summary>
	/// Counts a kill outside the online message path and adds 1 exp.
	/// </summary>
	public void addKilledNum()
	{
		this.killedNum++;
		GrowthManagerKit.AddCharacterExp(1);
	}

	public void OnGameOver()
	{
	}

	void OnDisable()
	{
		UIGameSceneDirector.OnMediKit -= OnMediKit;
		UIGameSceneDirector.OnAddArmor -= OnAddArmor;

		UIMenuDirector.OnSoundSetting -= OnSoundSetting;
	}
	
	/// <summary>
	/// Refills health to 100 only while alive, so a dead player is not revived early.
	/// </summary>
	void OnMediKit()
	{
		if(bDied == false)
		{
			this.blood = 100;
		}
	}
	
	/// <summary>
	/// Restores armor durability to 100 and refreshes the armor display through SendMessage.
	/// </summary>
	void OnAddArmor()
	{
		CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame = 100;
		UIGameSceneDirectorForArmAndBlood.SendMessage("UpdateArmorDurabilityDisplay", CNRMultiplayerManager.mInstance.myArmorInfo.mDurabilityInGame,SendMessageOptions.DontRequireReceiver);
		
	}

	/// <summary>
	/// Reads the stored setting each time the event fires, so the listener position follows the
	/// latest choice.
	/// </summary>
	void OnSoundSetting()
	{
		if (UnityEngine.PlayerPrefs.GetInt("IsSoundEffectEnabled", 1) == 0) {
			this.transform.Find("AudioListenerControl").localPosition = new Vector3(0f, 10000f, 0f);
		} else if(UnityEngine.PlayerPrefs.GetInt("IsSoundEffectEnabled", 1) == 1) {
			this.transform.Find("AudioListenerControl").localPosition = new Vector3(0f, 2f, 0f);
		}
	}
}
