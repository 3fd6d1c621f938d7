using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the props the HUD shows in its six prop slots, in slot order.
/// </summary>
public class CRPlayer : MonoBehaviour
{
	public static CRPlayer mInstance = null;

	public List<CRSTProp> m_Propslist = new List<CRSTProp>();

	void Awake ()
	{
		mInstance = this;
	}

	void OnDestroy ()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}
}
