/*
 * Mediates the chat panel. The constructor registers it with UIManager as a main-UI mediator, and
 * the OPEN_CHAT, CLOSE_CHAT and UPDATE_CHAT notifications open, close or refresh the view. Init
 * builds a ChatView on the left-panel "chat" object, and AddEvent sends the view's button names to
 * OnClickBtn. OnClickBtn sends a chat request, slides the panel in or out, and shows the occlusion
 * button only while no guild config is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using yIRC;

public class ChatMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ChatMediator";
    /// <summary>
    /// Created eagerly as a singleton; since the constructor calls RegisterMainUI, any other
    /// instance created would be registered as well.
    /// </summary>
    public static readonly ChatMediator Instance = new ChatMediator();
    private ChatView view;
	private string inputString = string.Empty;
	public string serverName = "chat.example";
	public string userName = string.Empty;
	public string channel = "#yIRC";
	public int port = 6667;
	public IrcClient irc;
	public GUISkin skin;

    public ChatMediator() : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_CHAT";
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
      
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add("OPEN_CHAT");
        notificationList.Add("CLOSE_CHAT");
        notificationList.Add("UPDATE_CHAT");
        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {

      switch (notification.Name)
      {
        case "OPEN_CHAT":
          OpenView();
          break;
           
		case "CLOSE_CHAT":
		  CloseView();
		  break;
		case "UPDATE_CHAT":
		  UpdateData();
		  break;
      }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("chat", UITool.PanelType.Left);
		// baseView and view refer to the same ChatView, so the base class and this class act on
		// one object.
		baseView = view = new ChatView(go);
        view.InitShow();
		recordLast = false;
		base.Init();
		// Set after base.Init returns, so this local position is the one in effect once Init
		// finishes.
		go.transform.localPosition = new Vector3(422,2,13);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
	
    }

    private void OnClickBtn(string btnName)
    {
		switch(btnName)
		{
			case "Send":				
				// Sends using the int value of the view's current tab, then empties the input
				// field.
				view.chatRom.sendRequest((int)view.currTab);
				view.inp.value = string.Empty;
              	break;
			case "Button_Hide":
			  	// Hide and Show mirror each other: each swaps which of the two toggle buttons is
			  	// active and tweens the background and sprite along local X over 0.5 seconds.
			  	NGUITools.SetActive(view.hideBtn, false);
			  	NGUITools.SetActive(view.showBtn, true);
			  	LeanTween.moveLocalX(view.sprite_Bg, -844, 0.5f);
			  	LeanTween.moveLocalX(view.sprite, -395, 0.5f);
				// The occlusion button is re-evaluated on every hide and show and stays active
				// only while no guild config is loaded.
				if(UIDataManager.Instance.sociatyConfig == null){
					NGUITools.SetActive(view.occlusionBtn, true);
				}else{
					NGUITools.SetActive(view.occlusionBtn, false);
				}
			  	break;
			case "Button_Show":
			  	NGUITools.SetActive(view.sprite_Bg,true);
			  	NGUITools.SetActive(view.hideBtn, true);
			  	NGUITools.SetActive(view.showBtn, false);
			  	LeanTween.moveLocalX(view.sprite_Bg, -3, 0.5f);
			  	LeanTween.moveLocalX(view.sprite, 445, 0.5f);
				if(UIDataManager.Instance.sociatyConfig == null){
					NGUITools.SetActive(view.occlusionBtn, true);
				}else{
					NGUITools.SetActive(view.occlusionBtn, false);
				}
			  	break;
			case "Button_Occlusion":
				// With a guild config present this click does nothing; without one the player is
				// asked to join a guild first.
				if(UIDataManager.Instance.sociatyConfig == null){
					UITool.ShowFloatMsg("请先加入公会");
				}
				break;
		}
    }

    protected void UpdateData()
    {

        if (view == null) return;
        
    }
}
