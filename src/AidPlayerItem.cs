/*
 * Shows one candidate aid player as a row in the aid list. InitStatic caches the icon and labels
 * from fixed child paths, and UpdateItemVO stores the row's Role. Update then fills those widgets
 * from the role's nick, levels, relation and head card. A null role only resets the icon sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class AidPlayerItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel name;
    private UILabel skillDetail;
    private UILabel cardLevel;
    private UILabel level;
    private UILabel tips;
    private UILabel relation;

    private Role vo;

    public AidPlayerItem(GameObject go, object itemVO)
        :base(go, itemVO)
    {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon/Sprite").GetComponent<UISprite>();
        name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        skillDetail = mTrans.Find("Label_Skill").GetComponent<UILabel>();
        cardLevel = mTrans.Find("Label").GetComponent<UILabel>();
        level = mTrans.Find("Label_Level").GetComponent<UILabel>();
        tips = mTrans.Find("Label_Tips").GetComponent<UILabel>();
        relation = mTrans.Find("Label_Guild").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast leaves vo null for any non-Role value, and Update then takes the empty-slot
        // branch.
        vo = itemVO as Role;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            name.text = vo.Nick;
            level.text = "Lv." + vo.RoleInfo.Level;
            cardLevel.text = "Lv." + vo.RoleInfo.HeadCard.Level;
            // A relation of 0 shows "+5" here and the stranger label below, and any other value
            // shows "+10" and the friend label.
            tips.text = "友情点+" + (vo.relation == 0 ? "5" : "10");
            relation.text = vo.relation == 0 ? "陌生" : "好友";

            HeroLevelData qualityConfig = vo.RoleInfo.HeadCard.lvData[vo.RoleInfo.HeadCard.CurrQualityIndex];
            var Quality = qualityConfig.Quality;
            // Integer division maps two quality steps to one star, e.g. quality 3 gives 2 and
            // quality 4 gives 2, so CardId 101 at quality 4 uses icon "C1012".
            var star = (Quality + 1) / 2;
            UITool.SetCardIcon("C" + vo.RoleInfo.HeadCard.CardId + star, iconSprite);
            if (vo.RoleInfo.HeadCard.SkillCaptain != null)
            {
                // The values are read at the captain skill's current level, and a null list is
                // swapped for an empty one so the format arguments below fall back to 0.
                List<int> lst = vo.RoleInfo.HeadCard.SkillCaptain.LevelData[vo.RoleInfo.HeadCard.SkillCaptain.Level].Values;
                if (lst == null)
                {
                    lst = new List<int>();
                }
                // Up to three values fill placeholders {0} to {2} of the description, and any
                // missing position is passed as 0.
                skillDetail.text = string.Format(UITool.GetSkillCaptainDesc(vo.RoleInfo.HeadCard.Name), lst.Count > 0 ? lst[0] : 0, lst.Count > 1 ? lst[1] : 0, lst.Count > 2 ? lst[2] : 0);
            }
            else
            {
                skillDetail.text = string.Empty;
            }
        }
        else
        {
            iconSprite.spriteName = "00";
        }
    }
}
