/*
 * Mediator for the card atlas. On the first open it fetches the card collection into
 * UIDataManager.cardCollectConfig, keyed by name and quality. It then hands every entry to
 * AtlasView. UPDATE_BAG only sets a flag, and the next open scans the bag to mark owned cards as
 * seen before feeding the view again.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

public class AtlasMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "AtlasMediator";

    public static readonly AtlasMediator Instance = new AtlasMediator();

    AtlasView view;

    bool isLoading; //是否正在读取数据
    bool needCheckBag;

    public AtlasMediator()
        :base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = NotifyDef.OPEN_ATLAS_VIEW;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add(NotifyDef.OPEN_ATLAS_VIEW);
        lst.Add(NotifyDef.CLOSE_ATLAS_VIEW);
        lst.Add(NotifyDef.UPDATE_BAG);
        
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_ATLAS_VIEW:
                {
                    if (!string.IsNullOrEmpty(notification.Type))
                    {
                        lastNotify = notification.Type;
                    }
                    OpenView();
                    // Three outcomes follow. A filled cache after a bag change triggers a bag
                    // scan. An empty cache triggers a fetch. A filled cache with no bag change
                    // pushes nothing, so the view keeps its last list.
                    if (UIDataManager.Instance.cardCollectConfig.Count !=0&&needCheckBag)                       
                    {
                        CheckDataInBag(true);
                    }
                    else if (UIDataManager.Instance.cardCollectConfig.Count == 0)
                    {
                        // After a fetch the bag is not scanned; CheckDataInBag is called without
                        // the flag.
                        needCheckBag = false;
                        Getdata();
                    }
                }
                break;
            case  NotifyDef.CLOSE_ATLAS_VIEW:
            {
                CloseView();
            }
                break;
            case NotifyDef.UPDATE_BAG:
                needCheckBag = true;
                              
                Debug.Log("atlas update bag");
                break;
        }
    }

    protected override void Init()
    {

        go = UITool.FindUIGameObject("Atlas", UITool.PanelType.Center);
        baseView = view = new AtlasView(go);
        recordLast = false;
        base.Init();
    }

    void Getdata()
    {
        UITool.ShowLoading(true, true);
        Debug.Log("请求图鉴列表..........................");
        Cmds1.GetCardCollection(delegate(CardCollectionConfig data)
            {
                Debug.Log("返回图鉴列表.........................." + data.Cards.Count);
                UITool.ShowLoading(false,true);
                foreach (var item in data.Cards)
                {
                    // Keys look like "Name_2". Dictionary.Add throws if the reply holds the same
                    // name and quality twice or the key is already cached.
                    UIDataManager.Instance.cardCollectConfig.Add(item.Name + "_" + item.Quality, item);
                }
                CheckDataInBag();
                return;
            }, null);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }

    void CheckDataInBag(bool checkedBag = false)
    {
        // Cleared first so the next open does not scan again unless another UPDATE_BAG arrives.
        needCheckBag = false;
        if (checkedBag)
        {
            foreach (var r in UIDataManager.Instance.role.Bag)
            {
                var qualityConfig = r.lvData[r.CurrQualityIndex];
                // An odd quality index is lowered to the even one below it (3 becomes 2) before
                // building the key, so it matches an existing collection entry.
                int index = r.CurrQualityIndex;
                if (index % 2 == 1)
                {
                    index--;
                }
                if (UIDataManager.Instance.cardCollectConfig.ContainsKey(r.Name + "_" + index))
                {

                    // The matching atlas entry is marked seen with value 2; the grid and view only
                    // test it against 0.
                    UIDataManager.Instance.cardCollectConfig[r.Name + "_" + index].CardSeen = 2;

                }
            }
        }
        List<CardItemConfig> list = new List<CardItemConfig>();
        foreach (var item in UIDataManager.Instance.cardCollectConfig.Values)
        {
            list.Add(item);
        }
        // Setting dataChange makes the next ShowTab rebuild even for the same tab. The dataSource
        // setter itself refilters for the current tab right away.
        view.dataChange = true;
        view.dataSource = list;
    }



}
