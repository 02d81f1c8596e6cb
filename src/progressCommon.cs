/*
 * Three lazily created progress panels built on Progress, each wrapping a scene object found by
 * name under the centre panel. ProgressBar adds a loading screen. On Show it picks one of its hero
 * cards, shows a random tip and swaps the Spine model to that hero, loading the hero resource when
 * the model does not already hold it. Each load result is checked against the last requested URL,
 * so a late result for an older request is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 大BOSS的进度条
/// </summary>
public class BigBossBar : Progress
{
	private static BigBossBar instance;
	public static BigBossBar Instance
	{
		get 
		{
			if (instance == null) instance = new BigBossBar(UITool.FindUIGameObject("BigBossBar", UITool.PanelType.Center).gameObject);
			return instance;
		}
	}

	private BigBossBar(GameObject go) : base(go) { }
}

/// <summary>
/// 加载界面的进度条
/// </summary>
public class ProgressBar : Progress
{
	private static ProgressBar instance;
	public static ProgressBar Instance
	{
		get
		{
			if (instance == null) instance = new ProgressBar(UITool.FindUIGameObject("ProgressBar", UITool.PanelType.Center).gameObject);
			return instance;
		}
	}

	public List<string> cardNames;
	public List<string> modelNames;
    private List<string> _tips;
    /// <summary>
    /// Setting tips shows one at random at once if the label exists; Show picks again each time it
    /// opens.
    /// </summary>
    public List<string> tips
    {
        set
        {
            _tips = value;
            if (tipsLabel != null && _tips != null)
            {
                tipsLabel.text = _tips[Random.Range(0, _tips.Count)];
            }
        }
    }

	/// <summary>
	/// Four hero IDs, one per HeroCard child. Each card shows three textures named "C" + ID + (j +
	/// 3), so 40501 gives C405013, C405014 and C405015.
	/// </summary>
	private string[] cardIDs = {"40501", "10508", "20507", "30508"};
	private SkeletonAnimation modelAnim;
	private GameObject model;
	private List<GameObject> cardGO;
	private List<UITexture> cardSprites;
	private List<UISprite> bgSprites;
	
	private string currUrl = string.Empty;
	
	private int index;

	private ProgressBar(GameObject go) : base(go)
	{
		model = mTrans.Find ("Model").gameObject;
		modelAnim = model.GetComponent<SkeletonAnimation>();
		cardGO = new List<GameObject>();
		cardNames = new List<string>();
		modelNames = new List<string>();

		// Four cards in the order of cardIDs. cardSprites and bgSprites are rebuilt for each card,
		// so index j refers to the current card's three sprites.
		for (int i = 0; i < 4; ++i)
		{
			cardGO.Add(mTrans.Find("HeroCard/Hero" + i).gameObject);
			
			cardSprites = new List<UITexture>();
			bgSprites = new List<UISprite>();

			modelNames.Add(Config.GetHeroPath(cardIDs[i]));

			for (int j = 0; j < 3; j++)
			{
				string name = "C" + cardIDs[i] + (j + 3);
				cardNames.Add(name);
				
				cardSprites.Add(cardGO[i].transform.Find("Sprite" + j).GetComponent<UITexture>());
				// The card cache uses Resources.Load synchronously (TextureInfo type 0), so a
				// texture that is found is applied before the constructor returns.
				TextureManager.Instance.card.SetTexture(name, cardSprites[j]);
				
				bgSprites.Add(cardGO[i].transform.Find("Sprite" + j + "/Sprite_Bg").GetComponent<UISprite>());
				// The background stroke follows the card: namestroke1 for card 0 up to namestroke4
				// for card 3.
				bgSprites[j].spriteName = "namestroke" + (i + 1);
			}
		} 
	}

	public override void Show()
	{
		if (isShow) return;
		// The integer Random.Range excludes its maximum, so index is 0, 1 or 2.
		index = Random.Range(0, 3);
		base.Show();
		if (model.layer != LayerMask.NameToLayer("3D UI"))
		{
			model.layer = LayerMask.NameToLayer("3D UI");
		}
		
		if (tipsLabel != null && _tips != null)
		{
		    tipsLabel.text = _tips[UnityEngine.Random.Range(0, _tips.Count)];
		}
		for (int i = 0; i < 4; ++i)
		{
			cardGO[i].SetActive(i == index);
		}
		
		// model.name records the hero last loaded, so showing the same hero again skips the load.
		if (model.name != "Hero_" + cardIDs[index])
		{
			model.SetActive(false);
			// currUrl marks the latest request; HeroResLoaded ignores any other URL.
			currUrl = Config.GetHeroPath(cardIDs[index]);
            ResManager.Instance.GetRes(currUrl, HeroResLoaded);
		} 
		else 
		{
			model.SetActive(true);
		}
	}

    private void HeroResLoaded(LoadHelper data)
	{
	    // On error, or when a later Show asked for another hero, the model stays as it is.
	    if (data.loadError || data.Url != currUrl)
	    {
	        return;
	    }
		
		// Takes the skeleton data from the bundle prefab's HeroManager, clears its cached data,
		// resets the animation and loops Idle on track 0.
		GameObject newHero = (GameObject) data.www.assetBundle.mainAsset;
		SkeletonDataAsset soda = newHero.GetComponent<HeroManager> ().MySkeletonAnimation.skeletonDataAsset;
		modelAnim.skeletonDataAsset = soda;
		modelAnim.skeletonDataAsset.Clear ();
		modelAnim.Reset ();
		modelAnim.state.SetAnimation (0, "Idle", true);
		// index still matches this URL, because a Show that picked a different hero would also
		// have changed currUrl.
		model.name = "Hero_" + cardIDs[index];
		model.SetActive(true);		
	}
}

/// <summary>
/// 资源下载中...
/// </summary>
public class ResLoadingProgress : Progress
{
	private static ResLoadingProgress instance;
	public static ResLoadingProgress Instance
	{
		get 
		{
			if (instance == null) instance = new ResLoadingProgress(UITool.FindUIGameObject("ResLoading", UITool.PanelType.Center).gameObject);
			return instance;
		}
	}

	private ResLoadingProgress(GameObject go) : base(go) { }
}
