/*
 * List row shared by the friend, stranger and request tabs. It caches its labels and icon sprite
 * and keeps the Role it was given in vo. Update writes the level and nickname, blanks the rank and
 * guild labels, and picks the card icon from the role's head card.
 */
using UnityEngine;

public class FriendMemberItem : BaseItem
{
    private UILabel nameLabel;

    private UILabel guildlLabel;

    private UILabel levelLabel;

    private UILabel rankLabel;

    private UISprite iconSprite;

    public Role vo;

    public FriendMemberItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mGO.transform.Find("Name/Label").GetComponent<UILabel>();
        guildlLabel = mGO.transform.Find("Guild/Label").GetComponent<UILabel>();
        levelLabel = mGO.transform.Find("Level/Label").GetComponent<UILabel>();
        rankLabel = mGO.transform.Find("Rank/Label").GetComponent<UILabel>();
        iconSprite = mGO.transform.Find("Icon/Sprite").GetComponent<UISprite>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value that is not a Role leaves vo null, and Update then leaves the labels untouched.
        vo = itemVO as Role;

        base.UpdateItemVO(itemVO);
    }
 
    public override void Update()
    {
        if (vo != null)
        {
            rankLabel.text = string.Empty;
            levelLabel.text = "LV." + vo.RoleInfo.Level;
            nameLabel.text = vo.Nick;
            guildlLabel.text = string.Empty;
            HeroLevelData infoData = vo.RoleInfo.HeadCard.lvData[vo.RoleInfo.HeadCard.CurrQualityIndex];
            int thisLevel = infoData.Quality;
            // Quality is halved, rounding up: quality 3 gives (3+1)/2 = 2, and 4 gives 2 as well.
            // With CardId 105 the icon name becomes C1052.
            int thisHead = (thisLevel + 1) / 2;
            UITool.SetCardIcon(
                "C" + vo.RoleInfo.HeadCard.CardId + (thisHead).ToString(),
                iconSprite
                );
        }
    }
}
