/*
 * Fills one hero card widget from a HeroConfig: portrait texture, country and job sprites, name,
 * star row, leadership label, and a class caption with its icon. Setup always calls Reset first,
 * so the stars and caption widgets start cleared, and then each Set* helper writes its own
 * widgets. SetupMarCard is a separate path with fixed country and job sprites and stars counted
 * from CurrQualityIndex. SpecialDes, SpecialImage, Leadship and Suipian may be unassigned and are
 * checked before use.
 */
using UnityEngine;

public class CardMsLoad : UnityEngine.MonoBehaviour
{
	public UITexture Hero;
	public UISprite Charecter;
	public UISprite County;
	public UIGrid StarGrid;
	public UILabel Name;
	public UILabel Leadship;
	public System.Collections.Generic.List<UnityEngine.GameObject> Stars;
	public UILabel SpecialDes;
	public UISprite SpecialImage;
	public GameObject StarOff;
	public GameObject Suipian;

	/// <summary>
	/// needGridStart only decides whether Hero's object is switched on at the end. With false, the
	/// other widgets are still filled, but Hero keeps whatever active state it already had.
	/// </summary>
	public void Setup(HeroConfig config, bool needGridStart = true)
	{
		Reset();
		SetSimpleInfo(config);
		SetStart(config, false);
		SetLeaderShip(config);
		SetSpecialType(config);
		if (needGridStart == false) return;
		Hero.gameObject.SetActive(true);
	}

	/// <summary>
	/// Maps each HeroType to a caption and one of five class sprites, using the same sprite for all
	/// three levels of a class. The weidin case hides both widgets instead, and Reset re-enables
	/// them later. Any other value throws ArgumentOutOfRangeException. Returns early when either
	/// widget is unassigned.
	/// </summary>
	private void SetSpecialType(HeroConfig config)
	{
		if (SpecialDes == null || SpecialImage == null) return;
		switch (config.HeroType)
		{
			case HeroType.weidin:
				Debug.Log("----------该卡片未定义------------");
				SpecialDes.enabled = false;
				SpecialImage.enabled = false;
				break;
			case HeroType.RoudunLow:
				SpecialDes.text = "肉盾(初级)";
				SpecialImage.spriteName = "HeroClass1";
				break;
			case HeroType.RoudunNormal:
				SpecialDes.text = "肉盾(中级)";
				SpecialImage.spriteName = "HeroClass1";
				break;
			case HeroType.RoudunHeight:
				SpecialDes.text = "肉盾(高级)";
				SpecialImage.spriteName = "HeroClass1";
				break;
			case HeroType.FuzhuLow:
				SpecialDes.text = "辅助(初级)";
				SpecialImage.spriteName = "HeroClass2";
				break;
			case HeroType.FuzhuNormal:
				SpecialDes.text = "辅助(中级)";
				SpecialImage.spriteName = "HeroClass2";
				break;
			case HeroType.Fuzhuheight:
				SpecialDes.text = "辅助(高级)";
				SpecialImage.spriteName = "HeroClass2";
				break;
			case HeroType.QungongLow:
				SpecialDes.text = "群攻(初级)";
				SpecialImage.spriteName = "HeroClass4";
				break;
			case HeroType.QungongNormal:
				SpecialDes.text = "群攻(中级)";
				SpecialImage.spriteName = "HeroClass4";
				break;
			case HeroType.QungongHeight:
				SpecialDes.text = "群攻(高级)";
				SpecialImage.spriteName = "HeroClass4";
				break;
			case HeroType.ZhiliaoLow:
				SpecialDes.text = "治疗(初级)";
				SpecialImage.spriteName = "HeroClass3";
				break;
			case HeroType.ZhiliaoNormal:
				SpecialDes.text = "治疗(中级)";
				SpecialImage.spriteName = "HeroClass3";
				break;
			case HeroType.ZhiliaoHeight:
				SpecialDes.text = "治疗(高级)";
				SpecialImage.spriteName = "HeroClass3";
				break;
			case HeroType.MengjiangLow:
				SpecialDes.text = "虎将(初级)";
				SpecialImage.spriteName = "HeroClass5";
				break;
			case HeroType.MengjiangNormal:
				SpecialDes.text = "虎将(中级)";
				SpecialImage.spriteName = "HeroClass5";
				break;
			case HeroType.MengjiangHeight:
				SpecialDes.text = "虎将(高级)";
				SpecialImage.spriteName = "HeroClass5";
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Uses CardId itself as the texture path, without the "C" prefix and quality suffix that
	/// SetSimpleInfo adds. It does not call Reset, so stars are cleared only through SetStart.
	/// </summary>
	public void SetupMarCard(HeroConfig config)
	{
		var cardId = config.CardId;
		if (SpecialDes != null && SpecialImage != null)
		{
			SpecialDes.enabled = false;
			SpecialImage.enabled = false;
		}

		var path = cardId;
		TextureManager.Instance.card.SetTexture(path, Hero);

		// true makes SetStart count stars from CurrQualityIndex rather than from the quality
		// stored in lvData.
		SetStart(config, true);
		County.spriteName = "country3";
		Charecter.spriteName = "job0";
		Name.text = config.Name;
	}

	/// <summary>
	/// Hides every star and StarOff, and re-enables the caption widgets that weidin or SetupMarCard
	/// may have disabled, so a reused card drops the previous hero's state.
	/// </summary>
	public void Reset()
	{
		foreach (var star in Stars)
		{
			star.SetActive(false);
		}
		StarOff.SetActive(false);
		if (SpecialDes == null || SpecialImage == null) return;
		SpecialDes.enabled = true;
		SpecialImage.enabled = true;
		SpecialDes.text = string.Empty;
	}

	// basic tool functions
	void SetSimpleInfo(HeroConfig config)
	{
		var cardId = config.CardId;
		// Quality is read from the lvData entry at CurrQualityIndex, so that index must be within
		// lvData.
		var quality = config.lvData[config.CurrQualityIndex].Quality;
		// Example: a CardId of 12 gives "C12" followed by whatever GetImageInfo returns for the
		// quality.
		var heroPath = "C"+cardId + DataSource.GetImageInfo(quality);
		// Country is 1-based while the sprite names start at 0, so Country 1 maps to "country0".
		var countryName = "country"+(config.Country-1).ToString();
		var charecterName = "job"+config.Character.ToString();

		TextureManager.Instance.card.SetTexture(heroPath, Hero);
		County.spriteName = countryName;
		Charecter.spriteName = charecterName;
		Name.text = config.Name;
	}

	void SetLeaderShip(HeroConfig config)
	{
		// Unity's object truth test skips the label when it is unassigned or destroyed.
		if ( Leadship )
			Leadship.text = config.lvData[config.CurrQualityIndex].Leadership.ToString ();
	}

	void SetStart(HeroConfig config ,bool bSpe)
	{
		// Stars must hold at least five entries; those five are hidden before any are switched on.
		for(int i = 0; i < 5; ++i)
		{
			Stars[i].SetActive(false);
			StarOff.SetActive(false);
		}
		int index = 0;
		int quality = 0;

		if(!bSpe)
		{
			quality = config.lvData[config.CurrQualityIndex].Quality;
			Debug.Log("Quadenia............"+quality);
			
			// Odd quality shows (quality+1)/2 stars; even quality shows quality/2 stars plus
			// StarOff. Example: 5 gives index 2, so Stars[0..2]; 4 gives index 1, so Stars[0..1]
			// and StarOff; 0 gives index -1, so only StarOff.
			if ((quality % 2 == 0))
			{
				StarOff.SetActive(true);
				index = (quality-2)/2;
			}
			else
			{
				index = (quality - 1)/2;
			}
			
			for(int i = 0; i <= index; i++)
			{
				Stars[i].SetActive(true);
			}
		}
		else
		{
			// Same star rule, applied to CurrQualityIndex.
			quality = config.CurrQualityIndex;
			Debug.Log("Quadenia............"+quality);
			
			if ((quality % 2 == 0))
			{
				StarOff.SetActive(true);
				index = (quality-2)/2;
			}
			else
			{
				index = (quality - 1)/2;
			}
			
			for(int i = 0; i <= index; i++)
			{
				Stars[i].SetActive(true);
			}
		}
		// Asks the grid to lay out again, so the stars that are now visible sit packed together.
		StarGrid.GetComponent<UIGrid>().repositionNow = true;

	}
	
	
	/// <summary>
	/// Shows entry i of the list with the default Setup, which includes switching Hero on.
	/// </summary>
	public void SetSuipian(System.Collections.Generic.List<HeroConfig> mysuipianList , int i)
	{
		Setup(mysuipianList[i]);
	}
	
	public void SuipianEnable(bool ena)
	{
		// Suipian is shown when ena is false and hidden when it is true.
		if(Suipian)
		{
			Suipian.SetActive(!ena);
		}
	}
}
