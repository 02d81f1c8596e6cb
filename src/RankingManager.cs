/*
 * One leaderboard row. SetRankingInfo stores the role and shows its rank, name and head icon, and
 * it marks ranks 1–3 with SpriteGO. A click opens the rival detail panel in ArenaManager,
 * ChallengeView, or both, whichever exists.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour {

	/// <summary>
	/// 0: ranking
	/// 1: name
	/// </summary>
	public UILabel[] Labels;

	public GameObject SelectGO;
	
	public GameObject SpriteGO;

	public UISprite	IconUiSprite;

	private Role _role;
	void Start(){
		UIEventListener.Get(SelectGO).onClick += ClickSelect;
	}

	// 显示玩家信息
	private void ClickSelect(GameObject go){
		Debug.Log("排行榜，显示玩家信息!");
		
		AudioTool.PlaySound("Ui_button.mp3");

		if(ArenaManager.Instance != null){
			ArenaManager.Instance.ShowSurfaceInfoGO( _role);
		}

		if(ChallengeView.surfaceHeroInfoView != null){
			ChallengeView.surfaceHeroInfoView.ShowSurfaceInfoGO(_role);
		}	        
	}

	/// <summary>
	/// The role is stored before the checks, so clicks open its details even when a missing head
	/// card or icon suffix stops the labels from updating.
	/// </summary>
	public void SetRankingInfo (Role role){
		_role = role;
		if (_role == null) {
			return;
		}

		var heroConfig = role.RoleInfo.HeadCard;
		if (heroConfig == null) {
			return;
		}

		var iconFile = DataSource.GetImageInfo(role.RoleInfo.HeadCard.lvData[role.RoleInfo.HeadCard.CurrQualityIndex].Quality);
		if (string.IsNullOrEmpty(iconFile)) {
			return;
		}

		var icon = "C" + heroConfig.CardId + iconFile;

		SetRankingInfo (role.Nick, role.RoleInfo.jjcRank.ToString() , icon);
	}

	private void SetRankingInfo(string name, string ranking, string iconSpriteName) {
		// Ranks are compared as text: only "1", "2" and "3" show SpriteGO, and any other rank
		// hides it.
		if(ranking.Equals("1") || ranking.Equals("2") || ranking.Equals("3")) {
			NGUITools.SetActive (SpriteGO, true);
		} else {
			NGUITools.SetActive (SpriteGO, false);
		}
		Labels [0].text = ranking;
		Labels [1].text = name;
		IconUiSprite.spriteName = iconSpriteName;
	}
}
