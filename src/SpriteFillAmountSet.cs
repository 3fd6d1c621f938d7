using UnityEngine;

/// <summary>
/// Sets how much of the UISprite on this object is drawn.
/// </summary>
public class SpriteFillAmountSet : MonoBehaviour
{
	public void SetFillAmount(float amount)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.fillAmount = amount;
		}
	}
}
