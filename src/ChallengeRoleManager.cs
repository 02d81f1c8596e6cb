/*
 * Shows one rival slot. SetChallengeRoleInfo stores the role and displays its name, rank and
 * head-card icon. Tapping the icon opens ArenaManager's detail panel, and the button starts a
 * challenge through ArenaManager.Instance.
 */
using UnityEngine;

public class ChallengeRoleManager : MonoBehaviour {

	private Role _role;

	public UILabel[] Labels;
	public UIButton ChallegenBtn;
	public UISprite MUiSprite;

	void Start () {
		EventDelegate.Add(ChallegenBtn.onClick, ClickChallengeBtn);

		UIEventListener.Get(MUiSprite.gameObject).onClick += ClickIcon;
	}

	// 显示玩家信息
	private void ClickIcon(GameObject go) {
		AudioTool.PlaySound("Ui_button.mp3");

		ArenaManager.Instance.ShowSurfaceInfoGO(_role);
	}

	private void ClickChallengeBtn(){
		AudioTool.PlaySound("Ui_button.mp3");

		if(_role == null ){
			Debug.Log("role is null");
			return;
		}

		ArenaManager.Instance.ChallengeBtn (_role);
	}

	/// <summary>
	/// A null role leaves the slot's previous role and display unchanged.
	/// </summary>
	public void SetChallengeRoleInfo(Role role){
		if(role == null){
			Debug.Log(" -------------------- 挑战对手role is null -------------------");
			return;
		}
		_role = role;

		string icon = "C" + role.RoleInfo.HeadCard.CardId 
			+ DataSource.GetImageInfo(role.RoleInfo.HeadCard.lvData[role.RoleInfo.HeadCard.CurrQualityIndex].Quality);
		
		SetChallengeRoleInfo(role.Nick, role.RoleInfo.jjcRank.ToString(), icon);
	}

	/// <summary>
	/// Labels[0] holds the name and Labels[1] the rank text.
	/// </summary>
	public void SetChallengeRoleInfo(string roleName, string roleRanking, string iconSpriteName) {
		Labels[0].text = roleName;
		Labels[1].text = "排名: " + roleRanking;
		MUiSprite.spriteName = iconSpriteName;
	}

}
