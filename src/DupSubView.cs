/*
 * Timed-stage tab with a one-column list. On its first show it loads the stage list behind a
 * loading indicator and stores it in UIDataManager. It then sets each stage's remaining count from
 * the clear record by chapter and stage, and fills and shows the list. Later shows reuse the
 * cached list.
 */
using UnityEngine;

public class DupSubView : BaseView
{
    public ClipView clipView;
    public ObjectDelegate onClickJoinBtn;
    public DupSubView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // The cell gets the handler's current value when it is built, so onClickJoinBtn must be
        // set before cells are created.
        return new DupItem(itemGO, itemVO) { onClickJoinBtn = onClickJoinBtn };
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.activityDupList == null)
            {
                // The list stays hidden until the loaded data arrives.
                clipView.Show(false);
                UITool.ShowLoading(true, true);
                DataReader.ReadActivityStageInfoList(list =>
                {
                    UITool.ShowLoading(false, true);
                    // Storing the list here sends later shows down the cached branch.
                    UIDataManager.Instance.activityDupList = list;
                    StageClearRecordConfig src = UIDataManager.Instance.stageClearRecord;
                    int n;
                    for (int i = 0, len = list.Count; i < len; i++)
                    {
                        ZhenConfig item = list[i];
                        n = src.GetTimesByCS((int)(item.Chapter), (int)(item.Stage));
                        item.LastNum = n;
                    }
                    clipView.ResetAllItem<ZhenConfig>(list);
                    clipView.Show(true);
                    clipView.ScrollValue = 0;
                }
                );
            }
            else
            {
                // The cached branch does not refresh LastNum from the clear record.
                clipView.Show(true);
                clipView.ScrollValue = 0;
            }
        }
    }
}
