/*
 * Shows one defence lineup card by setting its sprite name.
 */
using UnityEngine;

public class DefendCardManager : MonoBehaviour {
	
	// 设置防守卡牌的 Icon
	public UISprite IconUiSprite;

	// 设置卡Icon名字
	public void SetDefendCardInfo(string iconSpriteName) {
		IconUiSprite.spriteName = iconSpriteName;
	}
}
