/*
 * Builds the main menu panel from its prefab and reports clicks on it. InitStatic finds the guide
 * objects, the head card, the level, VIP and nickname labels, and five menu items Item0–Item4 with
 * their red-dot sprites, and routes each item's click to OnBtnClicked. OnBtnClicked passes the
 * clicked object's name to the onClickBtn delegate. Show reads the static MainSceneManager.HasNews
 * table to set each item's red dot, then turns the guide bubble on or off for the local guide
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainMenuView : BasePanel
{

    public StringDelegate onClickBtn;
    public CardGridItem heroItem;
    public GameObject tishi;
    public GameObject guide;
    public GameObject guide2;
    public List<UISprite> tipsSprite; 

    private List<GameObject> itemsGO;
    private Transform menuRoot;
    private TweenPosition tweenPos;
    private UILabel levelLabel;
    private UILabel vipLabel;
    private UILabel nickLabel;
    private int step;
    private UILabel guideLabel;
    public MainMenuView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        // 获取引导
        guide2 = mTrans.Find("X_panel/MoveRoot/Guide2").gameObject;
        guideLabel = mTrans.Find("X_panel/MoveRoot/Guide/Sprite/Label").GetComponent<UILabel>();
        guide = mTrans.Find("X_panel/MoveRoot/Guide").gameObject;
		
        Transform toggle = mTrans.Find("Toggle");

        // 头像
        heroItem = new CardGridItem(toggle.gameObject, UIDataManager.Instance.role.RoleInfo.HeadCard);
        //等级
        levelLabel = toggle.Find("Label/Level").GetComponent<UILabel>();
        //vip
        vipLabel = toggle.Find("Label/Vip").GetComponent<UILabel>();
        //玩家昵称
        nickLabel = toggle.Find("Label/Nick").GetComponent<UILabel>();
        nickLabel.text = UIDataManager.Instance.role.Nick;

        tweenPos = mTrans.Find("X_panel/MoveRoot").GetComponent<TweenPosition>();

        menuRoot = mTrans.Find("X_panel/MoveRoot/DiZuo/Menu");

        itemsGO = new List<GameObject>();
        tipsSprite = new List<UISprite>();
        // The bound 5 must match the Item0–Item4 children and the HasNews keys 11–15 that Show
        // reads. If Find returns no child, the .gameObject access throws.
        for (int i = 0, imax = 5;i< imax;i++)
        {
            // The index i is used in three places: itemsGO, tipsSprite and the HasNews key 11 + i.
            // Child order in the prefab therefore decides which red dot belongs to which item.
            itemsGO.Add(menuRoot.Find("Item" + i).gameObject);
            tipsSprite.Add(itemsGO[i].transform.Find("Sprite_tips").GetComponent<UISprite>());
            MouseClickEvent.Get(itemsGO[i]).onClick = OnBtnClicked;
        }
    }

    protected override void AddEvent()
    {
        ;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // The listener receives the prefab object's name, for example "Item2", so renaming a
            // child changes what it receives.
            onClickBtn(source.name);
        }        
    }

    public void SetData(int exp, int expMax, int level, int vip)
    {
        float percent = (float)exp / (float)expMax;
        
        levelLabel.text = "Lv"+ level.ToString();
        vipLabel.text = vip.ToString();
    }

	public override void Show (bool isShow)
	{
		base.Show (isShow);
        if (isShow)
        {
            for (int i = 0, imax = 5; i < imax; i++)
            {
                UISprite tipsSpriteTemp= tipsSprite[i];
                // Item i reads key 11 + i; item 2 reads HasNews[13]. MainSceneManager.SetHasNews
                // subtracts the same 11. A missing key gives alpha 0, because ContainsKey
                // short-circuits before the indexer runs.
                tipsSpriteTemp.alpha = MainSceneManager.HasNews.ContainsKey(11 + i) == true && MainSceneManager.HasNews[11 + i] == true ? 1 : 0;
            }
            step = UIDataManager.Instance.localGuideStep;
            // Steps 5 and 7 show the guide bubble, each with its own text. Every other step hides
            // the bubble and guide2. This method only ever hides guide2.
            if (step == 5)
            {
                guide.SetActive(true);
                guideLabel.text = "\t获得一些强化素材，赶紧去试试看吧";
            }
            else if (step == 7)
            {
                guide.SetActive(true);
                guideLabel.text = "⦁\t卡牌还可以进化的，实力会更强大，赶紧试试吧。";
            }
            else
            {
                guide.SetActive(false);
                guide2.SetActive(false);
            }
        }

	}
}
