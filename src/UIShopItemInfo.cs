/*
 * Holds the widget references for an item entry, of which UIShopItem writes desc and icon.
 */
using UnityEngine;

public class UIShopItemInfo : MonoBehaviour
{

	public UISprite prop1;
	public UISprite prop2;
	public UILabel prop1number;
	public UILabel prop2number;
	public UILabel desc;
	
	public GameObject propObj;
	public GameObject descObj;	
	
	public UISprite icon;
}
