using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chat panel that switches the ChatRom on the same GameObject between the world and guild
/// channels.
/// </summary>
public class ChatView : BasePanel {
    public StringDelegate onClickBtn;

    public GameObject sprite_Bg;
    public UIInput inp;
    public UILabel input;

    public UILabel label_Content;

    public UIToggle worldBtn;
    public UIToggle guildBtn;

    public ChatRom chatRom;

    public GameObject sendBtn;

    public GameObject sprite;
    public GameObject hideBtn;
    public GameObject showBtn;
    public GameObject occlusionBtn;

    public enum Tab
    {
        world,
        guild,
    }

    public Dictionary<Tab, UIToggle> tabToggle;
    public Tab currTab { get; set; }

    public ChatView(GameObject go) : base(go)
    {
        cachedGO.transform.localPosition = new Vector3(-217, 2, 13);
    }

    /// <summary>
    /// These paths must match the prefab hierarchy; a missing node throws here.
    /// </summary>
    protected override void InitStatic()
    {
        chatRom = mGO.GetComponent<ChatRom>();
        sprite_Bg = mTrans.Find("Sprite_Bg").gameObject;
        inp = mTrans.Find("Sprite_Bg/Input").GetComponent<UIInput>();
        input = mTrans.Find("Sprite_Bg/Input/Label").GetComponent<UILabel>();
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.world, mTrans.Find("Sprite_Bg/TabBtns/world") .GetComponent<UIToggle>());
        tabToggle.Add(Tab.guild, mTrans.Find("Sprite_Bg/TabBtns/Guild").GetComponent<UIToggle>());
        sendBtn = mTrans.Find("Sprite_Bg/Send").gameObject;
        occlusionBtn = mTrans.Find("Sprite_Bg/Button_Occlusion").gameObject;
        label_Content = mTrans.Find("Sprite_Bg/Panel/ItemRoot/Label_Content").GetComponent<UILabel>();
        sprite = mTrans.Find("Sprite").gameObject;
        hideBtn = mTrans.Find("Sprite/Button_Hide").gameObject;
        showBtn = mTrans.Find("Sprite/Button_Show").gameObject;
        // The occlusion button is shown only while no sociatyConfig is loaded.
        if (UIDataManager.Instance.sociatyConfig == null)
        {
            NGUITools.SetActive(occlusionBtn,true);
        }
        else
        {
               NGUITools.SetActive(occlusionBtn, false);
            
        }
        
    }

    protected override void AddEvent()
    {
        // All four buttons share one handler. Listeners tell them apart by GameObject name, such
        // as "Send" or "Button_Hide".
        MouseClickEvent.Get(sendBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(hideBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(showBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(occlusionBtn).onClick = OnBtnClicked;

        UIChangeEvent.Add(tabToggle[Tab.world], ToggleTab, Tab.world);
        UIChangeEvent.Add(tabToggle[Tab.guild], ToggleTab, Tab.guild);
        Debug.Log("AddEvent");
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Collapsed state: only the show button is visible.
    /// </summary>
    public void InitShow()
    {
        NGUITools.SetActive(hideBtn,false);
        NGUITools.SetActive(showBtn,true);
        sprite_Bg.transform.localPosition = new Vector3(-844f,0f,0f);
        sprite.transform.localPosition = new Vector3(-395f,0f,0f);
    }

    /// <summary>
    /// The tab arrives boxed as object and is unboxed through int.
    /// </summary>
    void ToggleTab(object tab)
    {
        var t = (Tab)(int)tab;
        // The change event fires for toggles turning off as well; only the one now on switches
        // tabs.
        if (tabToggle[t].value)
        {
            currTab = t;
           ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        switch (tab)
        {
            case Tab.world:
                break;
            case Tab.guild:
                break;
        }
        // Tab order must match ChatRom.channels: world is index 0, guild is index 1.
        chatRom.setChangele((int)tab);
    }


}
