using UnityEngine;

/// <summary>
/// An entry of the item file: a store item, a level of a level-up item, or a pack. Purchased and
/// Equip are kept in PlayerPrefs; Equip is one for all levels of a type.
/// </summary>
public class SItem
{
	public int		iType;
	public int		iId;
	public float	fRate;
	public bool		bConsume;
	public string	strProductID;
	public string	strPrice;
	public string	strName;
	public string	Address;
	public int		iPurchaseCount;

	public bool Purchased {
		get { return PlayerPrefs.GetInt("ItemPurchased" + iType.ToString() + "_" + iId.ToString(), 0) == 1; }
		set { PlayerPrefs.SetInt("ItemPurchased" + iType.ToString() + "_" + iId.ToString(), value ? 1 : 0); }
	}

	public bool Equip {
		get { return PlayerPrefs.GetInt("ItemEquip" + iType.ToString(), 0) == 1; }
		set { PlayerPrefs.SetInt("ItemEquip" + iType.ToString(), value ? 1 : 0); }
	}
}
