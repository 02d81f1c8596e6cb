/*
 * Opens the character panel on the bag or debris tab for OPEN_CHARACTAR and OPEN_DEBRIS_BAG.
 * UPDATE_BAG, UPDATE_DEBRIS_BAG and UPDATE_ROLE_INFO push the role's bag, fragments and bag
 * capacity into the existing views. The panel is built in Init, so update notifications that
 * arrive before it exists do not touch any view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharactarMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "CharactarMediator";

    public static readonly CharactarMediator Instance = new CharactarMediator();

	private CharactarView view;

    private CharactarView.Tab currTab;
    private object vo = null;

	public CharactarMediator() : base(MEDIATOR_NAME)
	{
		this.mNotify = NotifyDef.OPEN_CHARACTAR;
	}

    public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_DEBRIS_BAG);
        list.Add(NotifyDef.OPEN_CHARACTAR);
        list.Add(NotifyDef.UPDATE_BAG);
        list.Add(NotifyDef.UPDATE_DEBRIS_BAG);
        list.Add(NotifyDef.UPDATE_ROLE_INFO);
		
		return list;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
        // Body and type are stored for every notification; Init passes the stored body on to the
        // view.
        vo = notification.Body;
        lastNotify = notification.Type;
		switch (notification.Name) 
		{
		    case NotifyDef.OPEN_CHARACTAR:
                currTab = CharactarView.Tab.Bag;
	        	OpenView();
	        	break;
            case NotifyDef.UPDATE_BAG:
                // BagDataChange runs even when the panel has not been built; only the view refresh
                // waits for it.
                UIDataManager.Instance.BagDataChange();
                if (view != null)
                    view.bagView.dataSource = UIDataManager.Instance.role.Bag;
                break;
            case NotifyDef.OPEN_DEBRIS_BAG:
                currTab = CharactarView.Tab.Debris;
                OpenView();
                break;
            case NotifyDef.UPDATE_DEBRIS_BAG:
                if (view != null)
                {
                    Log.Wsy("Fragments:" + UIDataManager.Instance.role.Fragments.Count);
                    view.partCardView.dataSource = UIDataManager.Instance.role.Fragments;
                }
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                UpdateData();
                break;
		}
	}

    private void UpdateData()
    {
        if (view != null)
        {
            // Bag capacity comes from the role's MaxBag and also recolours the bag count label.
            view.bagView.bagGridCount = UIDataManager.Instance.role.RoleInfo.MaxBag;
        }
    }
	
	protected override void Init()
	{
        go = UITool.FindUIGameObject("Charactar", UITool.PanelType.Center);
        baseView = view = new CharactarView(go);
        // Data is assigned before UpdateData, so the count label is first drawn with the grid's
        // prior capacity and then redrawn with MaxBag.
        view.bagView.dataSource = UIDataManager.Instance.role.Bag;
        view.partCardView.dataSource = UIDataManager.Instance.role.Fragments;
        view.currTab = currTab;
        view.vo = vo;
        UpdateData();
        base.Init();
	}

    protected override void Open()
    {
        // The stored tab is applied again on each open because the view outlives a single
        // notification.
        view.currTab = currTab;
        base.Open();
    }

	protected override void AddEvent()
	{
		view.onClickBtn = OnBtnClicked;
	}

	private void OnBtnClicked(string btnName)
	{
		switch (btnName)
		{
			case "Btn_Close":
                // Hides the bag tab's guide3 before the panel closes.
                view.bagView.guide3.SetActive(false);
				Close();
				break;
		}
	}
}
