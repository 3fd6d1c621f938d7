using UnityEngine;

/// <summary>
/// One pop-up instance: fills its label from the director's queue, then floats up and fades out
/// over LIFE_CYCLE_TIME.
/// </summary>
public class UIPopMessagePrefab : MonoBehaviour 
{
	public MessageTag messageTag;

	public UILabel coinNumLabel;
	public UILabel expNumLabel;
	public UILabel killInfoNumLabel;

	/// <summary>
	/// Used both as the tween length and, by the director, as the destroy delay.
	/// </summary>
	public readonly float LIFE_CYCLE_TIME = 1.5f;	//prefab alive time	

	public enum MessageTag
	{
		Nil,
		Coin,
		Exp,
		KillInfo,
	}


	// Use this for initialization
	void Start () 
	{
		ReadData();
		
		//when init coin' position kill with tween position
		TweenPosition.Begin(this.gameObject, LIFE_CYCLE_TIME, new Vector3(0,0.27f,0)).method = UITweener.Method.EaseOut;  //easeout
		
		//tween alpha, will do color fade out
		foreach(Transform child in this.gameObject.transform)
		{
			// Each child fades separately because the alpha tween is started per child object.
			TweenAlpha.Begin(child.gameObject, LIFE_CYCLE_TIME, 0);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	private void ReadData()
	{
		//escape no pop message case
		if(UIPopMessageDirector.mInstance.mPopMessageList.Count <= 0)
			return;

		switch(messageTag)
		{
		case MessageTag.Coin:
			// The queue head is removed only when the matching label is set, so a prefab without
			// that label leaves the entry for the next spawn.
			if(coinNumLabel != null)
			{
				coinNumLabel.text = UIPopMessageDirector.mInstance.mPopMessageList[0];
				UIPopMessageDirector.mInstance.mPopMessageList.RemoveAt(0);	//remove read data
				UIPopMessageDirector.mInstance.mPopMessageTypeList.RemoveAt(0);	//remove read data
			}
			break;
		case MessageTag.Exp:
			if(expNumLabel != null)
			{
				expNumLabel.text = UIPopMessageDirector.mInstance.mPopMessageList[0];
				UIPopMessageDirector.mInstance.mPopMessageList.RemoveAt(0);	//remove read data
				UIPopMessageDirector.mInstance.mPopMessageTypeList.RemoveAt(0);	//remove read data
			}
			break;
		case MessageTag.KillInfo:
			if(killInfoNumLabel != null)
			{
				killInfoNumLabel.text =  UIPopMessageDirector.mInstance.mPopMessageList[0];
				UIPopMessageDirector.mInstance.mPopMessageList.RemoveAt(0);	//remove read data
				UIPopMessageDirector.mInstance.mPopMessageTypeList.RemoveAt(0);	//remove read data
			}
			break;
		default:
			break;
		}
	}
}
