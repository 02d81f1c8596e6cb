/*
 * Backs one shop item entry. Awake caches the three labels of the Showtips-tagged object and the
 * Shopmanager object, so both must exist in the scene, and then shows the item's cost. SetInfo
 * copies the item's fields into those shared labels, and SetItemCost hands cost and kind to
 * Shopmanager.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{


	public int ImageNum;
	public string ImageName;
	public int ImageCost;
	public int CostKind;
	public UISprite CostKindSprite;
	public UILabel CostLabel;

	private UILabel ImageNumLabel;
	private UILabel ImageNameLabel;
	private UILabel ImageCostLabel;
		
	private Shopmanager Shopmanager;
	// Use this for initialization

	void Awake()
	{
		ImageNumLabel=GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagenumLabel;
		ImageNameLabel=GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagenameLabel;
		ImageCostLabel=GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagecostLabel;
		Shopmanager=GameObject.Find ("Shopmanager").GetComponent<Shopmanager>();
		ShowItemCost(CostKind,ImageCost);
	}

	void ShowItemCost(int costkind,int cost)
	{
		// Kinds 1 and 2 set the currency sprite. Kinds 3, 4 and any other value leave it
		// unchanged, and the cost text is set either way.
		switch(costkind)
		{
		case 1:
			//使用 coin
            CostKindSprite.spriteName = "coin";
			
			break;
		case 2:
			//使用 gold
            CostKindSprite.spriteName = "gold";
			break;
		case 3:
			//使用 现金
			
			break;
		case 4:
			//使用 礼券
			break;
		}
		CostLabel.text=cost.ToString();
	}


	public void SetInfo()
	{
		if(ImageNumLabel!=null)
		{
			ImageNumLabel.text=ImageNum.ToString();
		}
		if(ImageNameLabel!=null)
		{
			ImageNameLabel.text=ImageName;
		}
		
		if(ImageCostLabel!=null)
		{
			ImageCostLabel.text=ImageCost.ToString();
		}
	}
	
	public void SetItemCost()
	{
		if (Shopmanager!=null)
			Shopmanager.SetItemCost(ImageCost,CostKind);
	}
	

}
