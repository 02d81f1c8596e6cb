/*
 * Shows up to three linked-skill rows for a hero. CardSkillView holds three CardSkillItem slots
 * built from fixed child paths. setLianXieSkillConfig shows one slot per list entry and hides the
 * rest. Each CardSkillItem fills its labels from one entry and marks it unlocked when the hero's
 * current star count reaches the entry's required star count.
 */
using System.Collections.Generic;
using UnityEngine;
public class CardSkillView : BaseView
{
    public List<CardSkillItem> items = new List<CardSkillItem>();

    public CardSkillView(GameObject go) : base(go) { }
    #region Override Methods

    protected override void InitStatic()
    {
        // Slot order matches LianXieList order; exactly three slots exist.
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue1").gameObject));
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue2").gameObject));
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue3").gameObject));
    }

    protected override void AddEvent()
    {

    }
    #endregion Override Methods
    public void setLianXieSkillConfig(LianXieSkillConfig parame, HeroConfig heroConfig)
    {
        // A null config hides every slot.
        if (parame == null)
        {
            foreach (var item in items)
            {
                item.Show(false);
            }
            return;
        }
        int cnt = parame.LianXieList.Count;
        // Only the first three entries are shown; with 2 entries slots 0 and 1 are filled and slot
        // 2 is hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i < cnt)
            {
                items[i].Show(true);
                items[i].setLianXieSkillItemConfig(parame.LianXieList[i], heroConfig);
            }
            else
            {
                items[i].Show(false);
            }
        }
    }
    
}
public class CardSkillItem : BaseView
{
    public UILabel nameLab;
    public UILabel getLab;
    public UILabel desLab;
    public UILabel HPLab;
    public UILabel AttackLab;
    private string effectStr;
    private string openStr;
    private int openQuality;
    /// <summary>
    /// Labels are looked up in the constructor; AttackLab is cleared here and not written again in
    /// this class.
    /// </summary>
    public CardSkillItem(GameObject go) : base(go)
    {
        nameLab = mTrans.Find("Namelab").GetComponent<UILabel>();
        getLab = mTrans.Find("GetLab").GetComponent<UILabel>();
        desLab = mTrans.Find("GetLab2").GetComponent<UILabel>();
        HPLab = mTrans.Find("HPLab").GetComponent<UILabel>();
        AttackLab = mTrans.Find("AttackLab").GetComponent<UILabel>();
        AttackLab.text = string.Empty;
    }
    #region Override Methods

    protected override void InitStatic()
    {
        
    }

    protected override void AddEvent()
    {
        
    }
    #endregion Override Methods
    public void setLianXieSkillItemConfig(LianXieSkillItemConfig parama, HeroConfig heroConfig)
    {
        // CurrQualityIndex is used unclamped, so it must be a valid lvData index.
        HeroLevelData data =  heroConfig.lvData[heroConfig.CurrQualityIndex];
        // Both sides use the star formula (q+1)/2: EffectQuality 4 needs 2 stars, and a hero at
        // Quality 3 also has 2, so the entry counts as unlocked.
        openQuality = ( parama.EffectQuality+1)/2;
        int currqu = (data.Quality + 1) / 2;
        if (currqu >= openQuality)
        {
            // Bracketed hex codes are NGUI color tags, each closed by [-].
            openStr = "[32CD32](已解锁)[-]";
        }
        else
        {
            openStr = "[FF6A6A](未解锁)[-]";
        }
        nameLab.text = parama.Name;
        getLab.color = Color.white;
        getLab.text = "[D15FEE]" + heroConfig.Name + openQuality + "星时解锁" + openStr + "[-]";
        desLab.text = "与武将[FF6A6A]" + parama.TargetHeroNameSt + "[-]同队时,获得";
        // An effect type not listed here keeps effectStr from this item's previous call.
        switch (parama.EffectType)
        {
                case LianXieEffectType.Atk:
                effectStr = "攻击加成";
                break;
                case LianXieEffectType.Critical:
                effectStr = "暴击加成";
                break;
                case LianXieEffectType.CriticalAdd:
                effectStr = "爆伤加成";
                break;
                case LianXieEffectType.Dodge:
                effectStr = "闪避加成";
                break;
                case LianXieEffectType.Hp:
                effectStr = "生命加成";
                break;
        }
        // EffectNum is shown as a green percentage after the effect name.
        HPLab.text = effectStr + "提升[32CD32]" + parama.EffectNum + "%[-]";
    }
}
