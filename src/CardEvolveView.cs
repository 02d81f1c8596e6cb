/*
 * Drives the card evolution screen. When the main card slot gets a new card, it shows HP, attack
 * and skill level for the current and next quality, shows the coin cost, and picks a material card
 * from the bag automatically. The confirm button sends the evolve request only when a main card is
 * set and still in the bag, sits at the max level of its current quality, has a material, and the
 * role has enough coins. On success the material is dropped from the bag, the reply is merged, the
 * evolved card appears in the effect slot, and tutorial step 7 moves on to 8. Show loads the
 * evolve cost table once if it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class CardEvolveView : BaseView
{
    public CardItemView mainCard;
    public StringDelegate onClickBtn;        // 操作(升级，强化，进化)
    private List<HeroConfig> data = new List<HeroConfig>();
    private HeroConfig mainVO;        // 主卡vo
    private HeroConfig effectVO;      // 进化效果vo
    /// <summary>
    /// One object is reused for every main card. It copies the main card's display fields so the
    /// material slot previews which card is needed; the card actually consumed is materialVO.
    /// </summary>
    private HeroConfig materialShowVO;// 素材卡展示vo
    private HeroConfig materialVO;    // 素材卡vo
    private GameObject confirmBtn;
    private CardItemView materialCard;
    private CardItemView effectCard;
    private UISprite mask;
    private UILabel confirmBtnLabel;
    private UILabel currHp;
    private UILabel nextHp;
    private UILabel currATK;
    private UILabel nextATK;
    private UILabel currSkill;
    private UILabel nextSkill;
    private UILabel costCoin;

    private List<int> filterIndex;
    private List<string> filterCardId;
    /// <summary>
    /// Holds at most one id, the auto-picked material. It is sent as MaterialCards, and an empty
    /// list blocks the confirm step.
    /// </summary>
    private List<string> materialIDs;
    /// <summary>
    /// Bag index of the main card, or -1 when none is set.
    /// </summary>
    private int mainIndex = 0;
    public GameObject guide;
    public GameObject guide1;

    private int costCoinNum = 0;
    private HeroLevelData currLevelData;
    private List<HeroConfig> teamCardList;

    public CardEvolveView(GameObject go) : base(go)
    {
        filterIndex = new List<int>();
        filterCardId = new List<string>();
        materialIDs = new List<string>();
        materialShowVO = new HeroConfig();
    }


    protected override void InitStatic()
    {
        guide1 = mTrans.Find("Guide1").gameObject;
        guide = mTrans.Find("Guide").gameObject;


        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        confirmBtnLabel = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();

        mainCard = new CardItemView(mTrans.Find("Card/Main").gameObject,null);
        materialCard = new CardItemView(mTrans.Find("Card/Material").gameObject, null);
        effectCard = new CardItemView(mTrans.Find("Card/Effect").gameObject, null);

        mask = mTrans.Find("Card/Material/Mask").GetComponent<UISprite>();
        currHp = mTrans.Find("Detail/CurrLevel/HP/Label").GetComponent<UILabel>();
        nextHp = mTrans.Find("Detail/NextLevel/HP/Label").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/CurrLevel/ATK/Label").GetComponent<UILabel>();
        nextATK = mTrans.Find("Detail/NextLevel/ATK/Label").GetComponent<UILabel>();
        currSkill = mTrans.Find("Detail/CurrLevel/Skill/Label").GetComponent<UILabel>();
        nextSkill = mTrans.Find("Detail/NextLevel/Skill/Label").GetComponent<UILabel>();
        costCoin = mTrans.Find("Detail/Coin/Label").GetComponent<UILabel>();

        mainCard.onClick = OnMainCardClicked;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        mainCard.onVOChange = OnMainCardChange;
    }

    private void OnMainCardChange(BaseItem source)
    {
        // A null source leaves the previous state untouched. A source whose item is not a
        // HeroConfig is treated as clearing the main card.
        if (source == null) return;
        mainVO = source.itemVO as HeroConfig;
        
        mainIndex = mainVO != null ? UIDataManager.Instance.GetBagIndex(mainVO) : -1;

        if (mainVO == null)
        {
            confirmBtn.SetActive(false);
            currHp.text = "生命：";
            currATK.text = "攻击：";
            currSkill.text = "技能：";
            nextHp.text = "生命：";
            nextATK.text = "攻击：";
            nextSkill.text = "技能：";
            costCoin.text = "";
            materialCard.ResetItemVO(null);
            effectCard.ResetItemVO(null);
            return;
        }
        confirmBtn.SetActive(true);
        materialShowVO.CardId = mainVO.CardId;
        materialShowVO.Name = mainVO.Name;
        materialShowVO.Level = mainVO.Level;
        materialShowVO.Character = mainVO.Character;
        materialShowVO.Country = mainVO.Country;
        materialShowVO.CurrQualityIndex = mainVO.CurrQualityIndex;
        materialShowVO.lvData = mainVO.lvData;
        materialCard.ResetItemVO(materialShowVO);
        effectCard.ResetItemVO(null);
        // The entry for the card's current quality also drives the cost lookup, and Show reuses it
        // when the cost table arrives late.
        currLevelData = mainVO.lvData[mainVO.CurrQualityIndex];
        // The cost row is Quality - 1 clamped to the table: with 5 rows, Quality 3 reads row 2,
        // Quality 0 reads row 0 and Quality 9 reads row 4. With no table loaded yet the cost is 0
        // until Show's callback fills it.
        costCoinNum = UIDataManager.Instance.evolveCostList != null ? UIDataManager.Instance.evolveCostList[Mathf.Clamp(currLevelData.Quality - 1, 0, UIDataManager.Instance.evolveCostList.Count- 1)].Coin : 0;
        costCoin.text = costCoinNum.ToString();

        // Each stat is base + level × per-level delta, e.g. Hp_Max 100 and Hp_MaxDelta 10 at level
        // 5 gives 150.
        currHp.text = "生命：" + (currLevelData.Hp_Max + mainVO.Level * currLevelData.Hp_MaxDelta).ToString();
        currATK.text = "攻击：" + (currLevelData.ATK + mainVO.Level * currLevelData.ATKDelta).ToString();
        // Both skill labels read the same SkillCaptain level; with no captain skill they show just
        // "Lv.".
        currSkill.text = "技能： Lv." + (mainVO.SkillCaptain != null ? mainVO.SkillCaptain.Level.ToString() : "");

        // The next quality index is clamped to the last entry, so a card already at its top
        // quality shows identical current and next values.
        HeroLevelData nextLevelData = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex + 1, 0, mainVO.lvData.Count - 1)];
        nextHp.text = "生命：" + (nextLevelData.Hp_Max + mainVO.Level * nextLevelData.Hp_MaxDelta).ToString();
        nextATK.text = "攻击：" + (nextLevelData.ATK + mainVO.Level * nextLevelData.ATKDelta).ToString();
        nextSkill.text = "技能： Lv." + (mainVO.SkillCaptain != null ? mainVO.SkillCaptain.Level.ToString() : "");

        materialVO = null;
        materialIDs.Clear();

        // Candidates come from a copy of the bag minus the main card itself, keeping only unlocked
        // cards with the same CardId and the same quality index.
        data.Clear();
        data.AddRange(UIDataManager.Instance.role.Bag);
        data.Remove(mainVO);
        List<HeroConfig> temp = data.FindAll((t) =>
        {
            return !t.Locked && t.CardId == mainVO.CardId && t.CurrQualityIndex == mainVO.CurrQualityIndex;
        });
        DataSort.SortHeroCard(temp, HeroCardSortType.Level);

        List<HeroConfig> teamCardList = UIDataManager.Instance.GetTeamCard();
        HeroConfig card = null;
        // Walks the level-sorted list from its end and takes the first card that is not in the
        // team. A candidate also needs the role to have a head card and must not be that card, so
        // with no head card nothing is picked.
        for (int i = temp.Count - 1; i >= 0; i--)
        {
            HeroConfig t = temp[i];
            if (!teamCardList.Contains(t) && UIDataManager.Instance.role.RoleInfo.HeadCard != null && t._id != UIDataManager.Instance.role.RoleInfo.HeadCard._id)
            {
                card = t;
                break;
            }
        }
        // Mask alpha 1 covers the material slot when no card qualifies; alpha 0 reveals it.
        if (card != null)
        {
            materialVO = card;
            mask.alpha = 0;
            materialIDs.Add(card._id);
        }
        else
        {
            mask.alpha = 1;
        }
    }
    private void OnBtnClicked(GameObject source)
    {

        // The bag index is looked up again here because the bag may have changed since the card
        // was selected.
        mainIndex = -1;
        if(mainVO != null)
        {
            mainIndex = UIDataManager.Instance.GetBagIndex(mainVO);
        }
        else
        {
            // With no main card, the forge mediator's open flag is cleared and nothing is sent.
            ForgeMediator.Instance.isOpen = false;
            return;
        }

        if (mainIndex == -1)
        {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }


        // Evolution needs exactly the max level of the current quality; any lower level is
        // rejected.
        if (mainVO.Level != mainVO.lvData[mainVO.CurrQualityIndex].MaxLv)
        {
            UITool.ShowFloatMsg("卡牌满级后才能进化");
            return;
        }

        if (materialIDs.Count <= 0)
        {
            UITool.ShowFloatMsg(string.Format("缺少{0}的材料卡", "进化"));
            return;
        }
        // costCoinNum is the value computed in OnMainCardChange or in Show's late-load callback.
        if (UIDataManager.Instance.role.RoleInfo.Coin < costCoinNum)
        {
            UITool.ShowFloatMsg("金币不足");
            return;
        }

        UITool.ShowLoading(true, true);
        // The request lists the main card id and the auto-picked material id; the callback below
        // runs on the server's reply.
        Cmds1.EvolveCard(new UseCards1() { MajorCard = mainVO._id, MaterialCards = materialIDs }, (data) =>
        {
            UITool.ShowLoading(false, true);
            // The material is removed locally before the reply is merged. The evolved card is then
            // looked up by the main card's id, so effectVO is the bag's record after the merge,
            // while mainVO is the earlier one passed to the result panel.
            UIDataManager.Instance.role.Bag.Remove(materialVO);
            UIDataManager.Instance.AddRewardData(data, true);
            effectVO = UIDataManager.Instance.role.Bag.FirstOrDefault(t => t._id == mainVO._id);
            UITool.jinHua.Setup(mainVO, effectVO);
            // Both input slots are emptied, and only the effect slot keeps the evolved card.
            mainCard.ResetItemVO(null);
            materialCard.ResetItemVO(null);
            effectCard.ResetItemVO(effectVO);
            
            // At tutorial step 7 this screen's pointer is swapped for the next guide, the local
            // step becomes 8 and the step is saved to the server, with the role's TutorialStep
            // taken from the reply.
            if (UIDataManager.Instance.localGuideStep == 7)
            {
                guide.SetActive(false);
                guide1.SetActive(true);
                UIDataManager.Instance.localGuideStep = 8;
                DataSource.newguide = false;
                Cmds1.SetTutorialStep(8, (step) =>
                {
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
                }, null);
            }


        }, null);
    }

    private void OnMainCardClicked(BaseItem source)
    {
    }

    public void ResetGuide()
    {
        guide.SetActive(false);
        guide1.SetActive(false);
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ResetGuide();
            // The guide pointer is shown only at tutorial step 7.
            if (UIDataManager.Instance.localGuideStep == 7)
            {
                guide.SetActive(true);
                guide1.SetActive(false);
            }
            else
            {
                guide.SetActive(false);
                guide1.SetActive(false);
            }

            // The cost table is read once and cached on UIDataManager. If a main card is already
            // chosen, the cost label is recomputed with the same clamped lookup; otherwise it
            // waits for the next main card change.
            if (UIDataManager.Instance.evolveCostList == null)
            {
                DataReader.ReadEvolvCostList((data) =>
                {
                    UIDataManager.Instance.evolveCostList = data;
                    if (currLevelData == null) return;
                    costCoinNum = UIDataManager.Instance.evolveCostList != null ? UIDataManager.Instance.evolveCostList[Mathf.Clamp(currLevelData.Quality - 1, 0, UIDataManager.Instance.evolveCostList.Count - 1)].Coin : 0;
                    costCoin.text = costCoinNum.ToString();
                });
            }
        }
    }
}
