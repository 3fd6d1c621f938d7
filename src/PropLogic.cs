/*
 * Every 15 seconds of game time it spawns one goPropBullet copy at one of four positions picked at
 * random, and each copy is destroyed 30 seconds later. The positions are found by path in Start.
 * mOldTime begins at zero, so the first spawn comes once Time.time reaches 15.
 */
using UnityEngine;

public class PropLogic : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		go1Position = GameObject.Find ("PropBullet/1/PropBulletPosition");
		go2Position = GameObject.Find ("PropBullet/2/PropBulletPosition");
		go3Position = GameObject.Find ("PropBullet/3/PropBulletPosition");
		go4Position = GameObject.Find ("PropBullet/4/PropBulletPosition");
	}
	
	// Update is called once per frame
	void Update ()
	{
		mCurTime = Time.time;
		if (mCurTime - mOldTime >= 15f)
		{
			mOldTime = mCurTime;
			// Integer Random.Range excludes 5, giving 1 to 4, one per position.
			int num = UnityEngine.Random.Range(1,5);
			switch(num)
			{
			case 1:
				GameObject obj1 = Instantiate (goPropBullet, go1Position.transform.position, go1Position.transform.rotation) as GameObject;
				// A copy not picked up within 30 s is removed.
				Destroy (obj1, 30f);
				break;
			case 2:
				GameObject obj2 = Instantiate (goPropBullet, go2Position.transform.position, go2Position.transform.rotation) as GameObject;
				Destroy (obj2, 30f);
				break;
			case 3:
				GameObject obj3 = Instantiate (goPropBullet, go3Position.transform.position, go3Position.transform.rotation) as GameObject;
				Destroy (obj3, 30f);
				break;
			case 4:
				GameObject obj4 = Instantiate (goPropBullet, go4Position.transform.position, go4Position.transform.rotation) as GameObject;
				Destroy (obj4, 30f);
				break;
			default:
				break;
			}
		}
	}
	
	private GameObject go1;
	private GameObject go2;
	private GameObject go3;
	private GameObject go4;
	
	private GameObject go1Position;
	private GameObject go2Position;
	private GameObject go3Position;
	private GameObject go4Position;
	
	private GameObject go1BackupPosition;
	private GameObject go2BackupPosition;
	private GameObject go3BackupPosition;
	private GameObject go4BackupPosition;
	
	public GameObject goPropBullet;
	
	private float mOldTime;
	private float mCurTime;
	
	private int m_framecountNum = 1000;
}
