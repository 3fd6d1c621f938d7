using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues growth prompts from GrowthManger and spawns one pop-up prefab per prompt, at most one
/// every half second.
/// </summary>
public class UIPopMessageDirector : MonoBehaviour 
{
	//create singleton
	public static UIPopMessageDirector mInstance;

	public GameObject coinPrefab;
	public Transform coinObjParent;
	GameObject newCoinPrefabObj;
	public GameObject expPrefab;
	GameObject newExpPrefabObj;
	public GameObject killInfoPrefab;
	GameObject newKillInfoPrefabObj;

	private float fTime;

	//save data
	public List<string> mPopMessageList = new List<string>();	// pop message content list
	public List<GrowthPrometType> mPopMessageTypeList = new List<GrowthPrometType>();	//pop message type list
	
	void OnEnable()
	{
		// The last instance to be enabled becomes the shared one that pop-up prefabs read from.
		mInstance = this;
		GrowthManger.OnGrowthPrompt += 	new GrowthManger.GrowthPromptEventHandler(OnGrowthPrompt);	
		
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		fTime += Time.deltaTime;
		// Only the type is read here; the text at index 0 is taken later by the prefab's Start, so
		// the head stays queued until that runs.
		if(mPopMessageList.Count > 0 && fTime > 0.5f)
		{
			PopMessageEvent(mPopMessageTypeList[0]);
			fTime = 0;
		}
	}

	void OnDisable()
	{
		// Unsubscribing here pairs with the subscribe in OnEnable.
		GrowthManger.OnGrowthPrompt -= 	new GrowthManger.GrowthPromptEventHandler(OnGrowthPrompt);	
	}
	
	void OnDestroy() 
	{
		if (mInstance == this) 
		{
			mInstance = null;
		}
	}

	//pop event for different type
	public void PopMessageEvent(GrowthPrometType type)
	{
		switch(type)
		{
		case GrowthPrometType.CoinsAdd:
			newCoinPrefabObj = Instantiate(coinPrefab, coinPrefab.transform.position, coinPrefab.transform.rotation) as GameObject; 
			newCoinPrefabObj.transform.parent = coinObjParent;
			newCoinPrefabObj.transform.localScale = coinPrefab.transform.localScale;
			// The prefab's world position is reused as a local position under coinObjParent.
			newCoinPrefabObj.transform.localPosition = coinPrefab.transform.position + new Vector3(0, 0 , 0);
			newCoinPrefabObj.transform.rotation = coinPrefab.transform.rotation;
			// Lifetime is taken from the spawned prefab so the destroy matches its tween length.
			Destroy(newCoinPrefabObj, newCoinPrefabObj.GetComponent<UIPopMessagePrefab>().LIFE_CYCLE_TIME);
			break;
		case GrowthPrometType.ExpAdd:
			newExpPrefabObj = Instantiate(expPrefab, expPrefab.transform.position, expPrefab.transform.rotation) as GameObject; 
			newExpPrefabObj.transform.parent = coinObjParent;
			newExpPrefabObj.transform.localScale = expPrefab.transform.localScale;
			newExpPrefabObj.transform.localPosition = expPrefab.transform.position + new Vector3(0, 0 , 0);
			newExpPrefabObj.transform.rotation = expPrefab.transform.rotation;
			Destroy(newExpPrefabObj, newExpPrefabObj.GetComponent<UIPopMessagePrefab>().LIFE_CYCLE_TIME);
			break;
		case GrowthPrometType.Killing:
			newKillInfoPrefabObj = Instantiate(killInfoPrefab, killInfoPrefab.transform.position, killInfoPrefab.transform.rotation) as GameObject; 
			newKillInfoPrefabObj.transform.parent = coinObjParent;
			newKillInfoPrefabObj.transform.localScale = killInfoPrefab.transform.localScale;
			newKillInfoPrefabObj.transform.localPosition = killInfoPrefab.transform.position + new Vector3(0, 0 , 0);
			newKillInfoPrefabObj.transform.rotation = killInfoPrefab.transform.rotation;
			Destroy(newKillInfoPrefabObj, newKillInfoPrefabObj.GetComponent<UIPopMessagePrefab>().LIFE_CYCLE_TIME);
			break;
		case GrowthPrometType.ArmorHead:
			// No armor pop-up is spawned, so its queued type is dropped here.
			mPopMessageTypeList.RemoveAt(0);
			break;
		case GrowthPrometType.ArmorBody:
			mPopMessageTypeList.RemoveAt(0);
			break;
		default:
			break;
		}
	}

	/*
	 * receive pop message from growth server
	 * growth prometer type to define what pop message should be 
	 */
	private void OnGrowthPrompt(GrowthPrometType type, int num, string description)
	{
		// A type is always queued, but only Killing, ExpAdd and CoinsAdd add text; an armor type
		// is dropped when it reaches the head (PopMessageEvent).
		mPopMessageTypeList.Add(type);
		if(type == GrowthPrometType.Killing)
		{
			mPopMessageList.Add(description);
		}
		else if(type == GrowthPrometType.ExpAdd)
		{
			// The exp text is built as e.g. "Exp +25" and coins as "+25".
			mPopMessageList.Add("Exp +" + num);
		}
		else if(type == GrowthPrometType.CoinsAdd)
		{
			mPopMessageList.Add("+" + num);
		}
		else if(type == GrowthPrometType.ArmorHead)
		{

		}
		else if(type == GrowthPrometType.ArmorBody)
		{

		}
	}
}
