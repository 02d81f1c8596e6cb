/*
 * Drives the hero-selection tab. Clicking one of four item cards records its index in a, hides the
 * other cards and tweens in a details panel and three hero textures for that hero. The Enter
 * button then sends the choice to the server. Close reverses the animation and restores all four
 * cards. When the server returns a role, SelectHero sets tutorial step 3 both remotely and locally
 * and enters the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginSelectView : BaseView
{
    private UILabel heroDetial;
    private UILabel heroName;
    public StringDelegate onClickBtn;
    /// <summary>
    /// Four objects, one per card, pushed to z 10 when a card is opened and back to z 0 on close.
    /// </summary>
    private List<GameObject> daoyings;
    private List<GameObject> Items;
    private GameObject enter;
   private  GameObject detials;
   private GameObject  title;
   private GameObject close;
   /// <summary>
   /// Name-frame sprites of the three hero slots; their sprite name is swapped to match the chosen
   /// hero.
   /// </summary>
   private List<UISprite> bgList = new List<UISprite>();
   /// <summary>
   /// Index of the clicked card, 0 to 3, set by OnItemClick and read by OnBtnClick; any other value
   /// makes OnBtnClick send nothing.
   /// </summary>
   public int a=0;
   /// <summary>
   /// The three hero slot textures; OnItemClick reloads their images and fans them out, and
   /// OnCloseClick slides them out to x -1100.
   /// </summary>
   private List<UITexture> heros;
    public LoginSelectView(GameObject go)
        : base(go)
    {
		
    }

	/// <summary>
	/// Child paths end in the index, so scene objects must be named Hero0..Hero2 with BG0..BG2,
	/// daoying0..daoying3 and Item0..Item3. Card click handlers are bound here rather than in
	/// AddEvent.
	/// </summary>
	protected override void InitStatic()
    {
        bgList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            bgList.Add(mTrans.Find("Hero/Hero" + i + "/BG" + i).GetComponent<UISprite>());
        }
        close = mTrans.Find("CloseBtn").gameObject;
        title = mTrans.Find("Title").gameObject;
        heroDetial = mTrans.Find("Detial/Label2").GetComponent<UILabel>();
        heroName = mTrans.Find("Detial/Label1").GetComponent<UILabel>();
        detials = mTrans.Find("Detial").gameObject;
        enter = mTrans.Find("Detial/Enter").gameObject;
        Items = new List<GameObject>();
        daoyings = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            daoyings.Add(mTrans.Find("DaoYing/daoying" + i).gameObject);
            Items.Add(mTrans.Find("Item/Item" + i).gameObject);
            MouseClickEvent.Get(Items[i]).onClick = OnItemClick;
        }
        heros = new List<UITexture>();
        for (int i = 0; i < 3; i++)
        {
            heros.Add(mTrans.Find("Hero/Hero"+i).gameObject.GetComponent<UITexture>());
        }
        
    }

    protected override void AddEvent()
    {
        // Enter sits inside the Detial panel, which OnItemClick slides into view at y -277.
        MouseClickEvent.Get(enter).onClick = OnBtnClick;
        MouseClickEvent.Get(close).onClick = OnCloseClick;
    }

    private void OnBtnClick(GameObject source)
    {
        // The account level is set to 1 before the server call.
        TDGAAccount account = TDGAAccount.SetAccount(UIDataManager.Instance.role._id);
        account.SetLevel(1);
        // The loading indicator shown here is hidden again in SelectHero.
        UITool.ShowLoading(true, true);
        // The card index maps to the id sent to the server: a 0 sends 1, a 1 sends 0, and 2 and 3
        // send themselves. The hero name is saved under "sourcHero", and SelectHero reads it back
        // for its log.
        switch (a)
        {
            case 0:
                Cmds1.SelectInitCard(1, SelectHero, null);
                PlayerPrefs.SetString("sourcHero", "小乔");
                break;
            case 1:
                Cmds1.SelectInitCard(0, SelectHero, null);
                PlayerPrefs.SetString("sourcHero","黄月英");               
                break;
            case 2:
                Cmds1.SelectInitCard(2, SelectHero, null);
                PlayerPrefs.SetString("sourcHero","甄姬");
                break;
            case 3:
                Cmds1.SelectInitCard(3, SelectHero, null);
                PlayerPrefs.SetString("sourcHero","貂蝉");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reverses OnItemClick. The details panel drops to y -500. The heroes slide out with staggered
    /// starts: slot 2 over 0 to 0.4 s, slot 1 over 0.2 to 0.5 s, slot 0 over 0.4 to 0.6 s. The
    /// cards then reappear and fade from alpha 0 to 1 starting at 1.3 s.
    /// </summary>
    private void OnCloseClick(GameObject ob)
    {
        for (int i = 0; i < 4; i++)
        {
            Items[i].SetActive(true);
            LeanTween.value(Items[i],resetvalue,0,1,0.2f).setDelay(1.3f);
            LeanTween.moveLocalZ(daoyings[i], 0f, 0.1f).setDelay(1.4f);
        }
        // Fixed positions that put the four cards back in their row after the chosen one was moved
        // to x -470 or -277.
        LeanTween.moveLocal(Items[0],new Vector3(-447,40,0),0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[1],new Vector3(-125,-12,0),0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[2],new Vector3(237,40,0),0.2f).setDelay(1.3f);
        LeanTween.moveLocal(Items[3],new Vector3(558,-12,0),0.2f).setDelay(1.3f);
        LeanTween.moveLocalY(detials.gameObject, -500f, 0.5f);
        LeanTween.moveLocalX(heros[2].gameObject, -1100, 0.4f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, -1100, 0.3f).setDelay(0.2f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[0].gameObject, -1100, 0.2f).setDelay(0.4f).setEase(LeanTweenType.easeInCirc);   
        // The close collider stays off until onComplete re-enables it at the end of the next
        // opening animation.
        close.GetComponent<BoxCollider>().enabled = false;
        title.SetActive(true);
        close.SetActive(false);

    }
    /// <summary>
    /// LeanTween value callback used on close; it applies one alpha to all four cards at once.
    /// </summary>
    private void resetvalue(float va)
    {
        for (int i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha= va;
        }
    }
    /// <summary>
    /// Called with the role returned for the chosen card. The local guide step is set to 3 without
    /// waiting for SetTutorialStep's reply, whose callback writes the confirmed step into the
    /// current role.
    /// </summary>
    private void SelectHero(Role role)
    { 
        Cmds1.SetTutorialStep(3, (step) =>
        {
            UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
        }, null);
        UIDataManager.Instance.localGuideStep = 3;
        UIDataManager.Instance.role = role;
        UITool.ShowLoading(false, true);
        Debug.Log("选择的武将是" + PlayerPrefs.GetString("sourcHero"));
        Debug.Log("新手步骤完成第二步");
        SceneControl.Instance.GameStartEnter();
    }
    /// <summary>
    /// LeanTween value callback used by the fade-outs in OnItemClick; it applies one alpha to all
    /// four cards.
    /// </summary>
    private void value(float val)
    {
        for (int i = 0; i < 4; i++)
        {
            Items[i].GetComponent<UITexture>().alpha = val;
        }
    }
   /// <summary>
   /// Runs when the last hero tween ends, 2.6 s delay plus 0.4 s, so Close works about 3 s after a
   /// card is clicked.
   /// </summary>
   private void onComplete()
    {
       Debug.Log("移动结束");
        close.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Heroes start together at x -339 after 1 s. Slots 1 and 2 move on to x 10 at 1.8 s, and slot
    /// 2 ends at x 360 at 2.6 s, fanning the three out.
    /// </summary>
    private void OnItemClick(GameObject source)
    {
        for (int i = 0; i < 4; i++)
        {
            LeanTween.moveLocalZ(daoyings[i], 10f, 0.1f);
        }
        close.SetActive(true);
        title.SetActive(false);
        LeanTween.moveLocalY(detials.gameObject, -277f, 1f);
        LeanTween.moveLocalX(heros[2].gameObject, -339, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc);
        LeanTween.moveLocalX(heros[1].gameObject, -339, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc); 
        LeanTween.moveLocalX(heros[0].gameObject, -339, 0.4f).setDelay(1f).setEase(LeanTweenType.easeInCirc);       
        LeanTween.moveLocalX(heros[1].gameObject, 10, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);      
        LeanTween.moveLocalX(heros[2].gameObject, 10, 0.4f).setDelay(1.8f).setEase(LeanTweenType.easeInCirc);       
        LeanTween.moveLocalX(heros[2].gameObject, 360, 0.4f).setDelay(2.6f).setEase(LeanTweenType.easeInCirc).setOnComplete(onComplete);       
        // The index comes from the text after the first four characters of the card name, for
        // example "Item2" gives "2", so a becomes 2.
        a = int.Parse(source.name.Substring(4));
        switch (a)
        {
            case 0:
                heroName.text = "小乔";
                heroDetial.text = "吴国的至上公主。裙下之臣无数，据说连老臣黄盖都没能逃过她的魅力，后面的故事大家都知道的……";
               heros[0].mainTexture = Resources.Load("Card/C205073", typeof(Texture)) as Texture;
               heros[1].mainTexture = Resources.Load("Card/C205074", typeof(Texture)) as Texture;
               heros[2].mainTexture = Resources.Load("Card/C205075", typeof(Texture)) as Texture;
                for (int i = 0; i < 3; i++)
                {
                    bgList[i].spriteName="namestroke3";
                }
                // Cards 1 to 3 are hidden, and the chosen card 0 slides to x -470 while fading
                // from alpha 1 to 0.
                for (int i = 1; i < 4; i++)
                {
                    Items[i].SetActive(false);
                }
                LeanTween.moveLocalX(Items[0], -470, 0.5f);
                LeanTween.value(Items[0], value,1,0,0.5f);
                break;
            case 1:
                heroName.text = "黄月英";
                heroDetial.text = "户外运动型MM，当年拖着诸葛亮到处旅游SHOPPING，令刘备白跑两次的故事更是家喻户晓！";
                LeanTween.moveLocalY(detials.gameObject, -277f, 1f);
                heros[0].mainTexture = Resources.Load("Card/C105083", typeof(Texture)) as Texture;
                heros[1].mainTexture = Resources.Load("Card/C105084", typeof(Texture)) as Texture;
                heros[2].mainTexture = Resources.Load("Card/C105085", typeof(Texture)) as Texture; 
                for (int i = 0; i < 3; i++)
                {
                    bgList[i].spriteName = "namestroke2";
                }
                Items[0].SetActive(false);
                Items[2].SetActive(false);
                Items[3].SetActive(false);
                LeanTween.moveLocalX(Items[1], -277f, 0.5f);
                LeanTween.value(Items[1], value, 1f, 0f, 0.5f);
                break;
            case 2:
                heroName.text = "甄姬";
                heroDetial.text = "素闻“仙姬洛神，其美羞花”，不但美貌动人更通晓音韵——最爱吹箫！";
                // The other cards are faded and deactivated, and the chosen card slides to x -277
                // and fades after a 0.2 s delay.
                LeanTween.value(Items[0], value, 1f, 0f, 0.3f);
                LeanTween.value(Items[1], value, 1f, 0f, 0.3f);
                LeanTween.value(Items[3], value, 1f, 0f, 0.3f);
                Items[0].SetActive(false);
                Items[1].SetActive(false);
                Items[3].SetActive(false);
                LeanTween.moveLocalX(Items[2], -277f, 0.8f).setDelay(0.2f);
                LeanTween.value(Items[2], value, 1f, 0f, 0.6f).setDelay(0.2f);
                Texture texture = Resources.Load("ShowCard/zhenji1jie", typeof(Texture)) as Texture;
                heros[0].mainTexture = Resources.Load("Card/C305083", typeof(Texture)) as Texture;
                heros[1].mainTexture = Resources.Load("Card/C305084", typeof(Texture)) as Texture;
                heros[2].mainTexture = Resources.Load("Card/C305085", typeof(Texture)) as Texture;
                for (int i = 0; i < 3; i++)
                {
                    bgList[i].spriteName = "namestroke4";
                }
                break;
            case 3:
                heroName.text = "貂蝉";
                heroDetial.text = "如假包换的三国第一美女！长大后不但外形妩媚外加“可以用”的优点，恐怕无人能抗拒！";
                 LeanTween.value(Items[0], value, 1f, 0f, 0.3f);
                LeanTween.value(Items[1], value, 1f, 0f, 0.3f);
                LeanTween.value(Items[2], value, 1f, 0f, 0.3f);
                Items[0].SetActive(false);
                Items[1].SetActive(false);
                Items[2].SetActive(false);
                LeanTween.moveLocalX(Items[3], -277f, 0.9f);
                LeanTween.value(Items[3], value, 1f, 0f, 0.7f).setDelay(0.2f);
                heros[0].mainTexture = Resources.Load("Card/C405013", typeof(Texture)) as Texture;
                heros[1].mainTexture = Resources.Load("Card/C405014", typeof(Texture)) as Texture;
                heros[2].mainTexture = Resources.Load("Card/C405015", typeof(Texture)) as Texture;
                for (int i = 0; i < 3; i++)
                {
                    bgList[i].spriteName = "namestroke1";
                }
                break;

        }


    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
