/*
 * Popup showing another player's name, level, rank, score, head-card icon and up to five hero
 * icons. The Role overload fills the header at once, then requests the role's formation and fills
 * the hero slots and shows the popup in GetRoleZhenCallback. The global UiGameInfo.GAME_STATE acts
 * as a busy flag across that request. The other overload fills and shows everything straight from
 * its arguments, and SurfaceHeroItemInfoView is a single hero slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurfaceHeroInfoView : BaseView
{
	public List<UILabel> SurfaceLabels;

    public UISprite SurfaceRoleIconSprite;

	public List<SurfaceHeroItemInfoView> SurfaceHeroInfo = new List<SurfaceHeroItemInfoView>();

	public GameObject SurfaceInfoGO;
	public GameObject SurfaceCloseGO;

	public SurfaceHeroInfoView(GameObject go): base(go) 
	{
		// The popup object is the view's own root, so closing it hides this whole view.
		SurfaceInfoGO = mGO;
	}

    protected override void InitStatic()
    {
		SurfaceLabels = new List<UILabel>();
        SurfaceLabels.Add(mTrans.Find("Name/Label_Name").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Name/Label_Level").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Label_Ranking").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Label_WinNum").gameObject.GetComponent<UILabel>());
        SurfaceRoleIconSprite = mTrans.Find("Name/Sprite_Icon").gameObject.GetComponent<UISprite>();

		// Expects five slot objects named SurfaceHeroInfoPrefab0 to SurfaceHeroInfoPrefab4 under
		// Roles.
		for (int i = 0; i < 5; i++) {
			GameObject tempSurfaceHeroInfoItemGO = mTrans.Find("Roles/SurfaceHeroInfoPrefab" + i).gameObject;
			SurfaceHeroItemInfoView surfaceHeroInfo = new SurfaceHeroItemInfoView(tempSurfaceHeroInfoItemGO);
            SurfaceHeroInfo.Add(surfaceHeroInfo);
		}

		SurfaceCloseGO = mTrans.Find("Sprite").gameObject;
    }

    protected override void AddEvent()
	{
		UIEventListener.Get(SurfaceCloseGO).onClick = ClickSurfaceClose;
	}

	void ClickSurfaceClose(GameObject go)
	{
		AudioTool.PlaySound("Ui_button.mp3");
		CloseSurfaceInfoGO();
	}

	public void CloseSurfaceInfoGO()
	{
		NGUITools.SetActive(SurfaceInfoGO, false);
	}

	private void OnBtnClicked(GameObject source)
    {
		switch (source.name)
        {
            case "Btn_Filter":
                break;
            default:
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }

	public void ShowSurfaceInfoGO(Role role)
	{
		// Proceeds only when GAME_STATE is 0 and sets it to 5 while the request is pending.
		// Further calls are ignored until the null-role branch, the callback or the error handler
		// puts it back to 0.
		if (UiGameInfo.GAME_STATE != 0)
			return;

		UiGameInfo.GAME_STATE = 5;

        if (role == null)
		{
			Debug.Log("SurfaceInfo: role is null!");
			UiGameInfo.GAME_STATE = 0;
			return;
		}
        SurfaceLabels[0].text = role.Nick;
        SurfaceLabels[1].text = "Lv:" + role.RoleInfo.Level;
        SurfaceLabels[2].text = "排名:" + role.RoleInfo.jjcRank;
        SurfaceLabels[3].text = "积分:" + role.RoleInfo.jjcScore;
        // Icon sprite names are "C", then the card id, then the suffix DataSource returns for the
        // head card's current quality.
        SurfaceRoleIconSprite.spriteName = "C" + role.RoleInfo.HeadCard.CardId + 
                DataSource.GetImageInfo(role.RoleInfo.HeadCard.lvData[role.RoleInfo.HeadCard.CurrQualityIndex].Quality);

		// The error handler only clears GAME_STATE, so the popup is not shown on failure.
		Cmds1.GetRoleZhen (role._id, GetRoleZhenCallback, e => UiGameInfo.GAME_STATE = 0);
	}

	void GetRoleZhenCallback(ZhenConfig zhenConfig)
	{
		// The busy flag is cleared as soon as the formation arrives, before any slot is filled.
		UiGameInfo.GAME_STATE = 0;
		Debug.Log ("zhenConfig  ----------------------------------------- " + zhenConfig.Waves[0].Heros.Count);
        string heroQualityIcon = "";
		Debug.Log ("------------------- zhenConfig.Waves.Count ------------------- dev " + zhenConfig.Waves.Count);
        List<HeroConfig> tempList = new List<HeroConfig>();
        // Only the first wave's heroes are shown, in the dictionary's enumeration order.
        foreach(HeroDropConfig heroDropConfig in zhenConfig.Waves[0].Heros.Values)
        {
            tempList.Add(heroDropConfig.Hero);
        }

        // Every slot's sprite name is first set to empty, so slots past the hero count don't keep
        // a previous player's icon name.
        for (int i = 0; i < 5; i++) {
            SurfaceHeroInfo[i].SetHeroInfo(string.Empty);
        }

		for (int i = 0, len = tempList.Count; i < len; i++) {
            heroQualityIcon = "C" + tempList[i].CardId + DataSource.GetImageInfo(tempList[i].lvData[tempList[i].CurrQualityIndex].Quality);
            SurfaceHeroInfo[i].SetHeroInfo(heroQualityIcon);
		}

		// The popup becomes visible only after the formation arrives, so the header set earlier
		// appears together with the heroes.
		if (!NGUITools.GetActive(SurfaceInfoGO)) 
		{
			NGUITools.SetActive(SurfaceInfoGO, true);
		}

		tempList.Clear();
		tempList = null;
	}

	public void ShowSurfaceInfoGO(string nick, int level, string ranking, string winnum, string iconId, List<HeroConfig> heros)
	{
		// This overload does not touch GAME_STATE and shows the popup before filling it; winnum is
		// labelled as a win count here rather than a score.
		if (!NGUITools.GetActive(SurfaceInfoGO))
        {
			NGUITools.SetActive(SurfaceInfoGO, true);
		}

        SurfaceLabels[0].text = nick;
        SurfaceLabels[1].text = "Lv:" + level;
        SurfaceLabels[2].text = "排名:" + ranking;
        SurfaceLabels[3].text = "胜利场数:" + winnum;
        SurfaceRoleIconSprite.spriteName = iconId;

		for (int i = 0; i < 5; i++) {
			SurfaceHeroInfo[i].SetHeroInfo(string.Empty);
		}

		for (int i = 0, len = heros.Count; i < len; i++) {
			SurfaceHeroInfo[i].SetHeroInfo("C" + heros[i].CardId + DataSource.GetImageInfo(heros[i].lvData[heros[i].CurrQualityIndex].Quality));
		}
	}
}

public class SurfaceHeroItemInfoView:BaseView
{
	public UISprite IconSprite;

    public SurfaceHeroItemInfoView(GameObject go): base(go) {}

    protected override void InitStatic()
    {
        IconSprite = mTrans.Find("Sprite_Icon").gameObject.GetComponent<UISprite>();
    }

    protected override void AddEvent()
	{
    }
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            default:
                break;
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }

    private void SetHeroIcon(string spriteName)
    {
        // Assigns only when the name differs, so a slot already showing that icon gets no sprite
        // update.
        if (!IconSprite.spriteName.Equals(spriteName))
        {
            IconSprite.spriteName = spriteName;
        }
    }

    public void SetHeroInfo(string spriteName)
    {
        SetHeroIcon(spriteName);
    }

}
