/*
 * Task panel with a menu page and four scrolling lists: main, daily, achievement and designation
 * tasks. Each list is a one-column ClipView of TaskItem rows. InitStatic fills tipsSprite in the
 * order main, daily, achieve, designation, and SetTaskData relies on that order when it writes the
 * red-dot alpha for dictionary groups 0 to 3. For each group, SetTaskData sorts the tasks, lights
 * the group's dot, and rebuilds its list, then reports the combined result to MainSceneManager.
 * Button clicks are forwarded by name through onClickBtn, and ShowTab hides every page before
 * showing the chosen one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class TaskView: BasePanel
{
	/// <summary>
	/// Page identifiers. Menu is the button page; each of the others maps to one ClipView.
	/// </summary>
	public enum Tab
	{
		Menu,
		DayTask,
		MainTask,
		Achieve,
		Designation
	}

	public StringDelegate onClickBtn;
	
	public GameObject guide;
	private GameObject closeBtn;
	private GameObject dayTaskBtn;
	private GameObject mainTaskBtn;
	private GameObject achieveBtn;
	private GameObject designationBtn;
	private GameObject menuGO;
	/// <summary>
	/// Red-dot sprites indexed 0 main, 1 daily, 2 achieve, 3 designation. These indexes match
	/// dictionary keys 0 to 3 in SetTaskData.
	/// </summary>
	private List<UISprite> tipsSprite;
	private ClipView dayTaskView;
	private ClipView mainTaskView;
	private ClipView achieveView;
	private ClipView designationView;

	/// <summary>
	/// Page reopened by Show. ShowTab updates it, so showing the panel again returns to the last
	/// page.
	/// </summary>
	public Tab currTab {
		get;
		set;
	}
	
	public TaskView(GameObject go) : base(go)
	{
		
	}
	
	protected override void InitStatic()
	{
		guide = mTrans.Find("Tab/Menu/Guide").gameObject;
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		menuGO = mTrans.Find("Tab/Menu").gameObject;
		tipsSprite = new List<UISprite>();
		
		mainTaskBtn = menuGO.transform.Find("Btns/MainTask").gameObject;
		tipsSprite.Add(mainTaskBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		
		dayTaskBtn = menuGO.transform.Find("Btns/DayTask").gameObject;
		tipsSprite.Add(dayTaskBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		
		achieveBtn = menuGO.transform.Find("Btns/Achieve").gameObject;
		tipsSprite.Add(achieveBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		
		designationBtn = menuGO.transform.Find("Btns/Designation").gameObject;
		tipsSprite.Add(designationBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
		
		dayTaskView = new ClipView(mTrans.Find("Tab/DayTask").gameObject);
		dayTaskView.createItem = CreateItem;
		dayTaskView.Padding = new Vector2(5, 5);
		dayTaskView.MaxPerLine = 1;
		
		mainTaskView = new ClipView(mTrans.Find("Tab/MainTask").gameObject);
		mainTaskView.createItem = CreateItem;
		mainTaskView.Padding = new Vector2(5, 5);
		mainTaskView.MaxPerLine = 1;
		
		achieveView = new ClipView(mTrans.Find("Tab/Achieve").gameObject);
		achieveView.createItem = CreateItem;
		achieveView.Padding = new Vector2(5, 5);
		achieveView.MaxPerLine = 1;
		
		designationView = new ClipView(mTrans.Find("Tab/Designation").gameObject);
		designationView.createItem = CreateItem;
		designationView.Padding = new Vector2(5, 5);
		designationView.MaxPerLine = 1;

	}
	
	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		TaskItem item = new TaskItem(itemGO, itemVO);
		return item;
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(dayTaskBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(mainTaskBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(achieveBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(designationBtn).onClick = OnBtnClicked;
		
	}
	
	/// <summary>
	/// Forwards the clicked button's GameObject name, such as "Btn_Close" or "DayTask", to
	/// onClickBtn. Nothing happens if no handler is set.
	/// </summary>
	private void OnBtnClicked(GameObject source)
	{
		if(onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}
	
	/// <summary>
	/// One handler serves all four lists. This must be called after InitStatic has created the
	/// ClipViews, or the assignments hit null fields.
	/// </summary>
	public void SetTaskItemClickCallback(BaseItem.OnClick callback)
	{
		mainTaskView.onClickItem = callback;
		dayTaskView.onClickItem = callback;
		achieveView.onClickItem = callback;
		designationView.onClickItem = callback;
	}
	
    /// <summary>
    /// Keys 0 to 3 select the main, daily, achievement and designation groups. A null dictionary or
    /// a missing key falls back to a shared empty list, which clears that page.
    /// </summary>
    public void SetTaskData(Dictionary<int, List<TaskTableConfig>> currTasks)
    {
        // Shared by every missing group. Sorting it changes nothing, because it stays empty.
        List<TaskTableConfig> nullList = new List<TaskTableConfig>();
        //主线
        List<TaskTableConfig> list;
        if(currTasks != null && currTasks.ContainsKey(0))
        {
            list = currTasks[0];
        }
        else
        {
            list = nullList;
        }
        // A key can still map to a null list, so the sort is skipped in that case. CheckTipsShow
        // treats null as no dot.
        if (list != null)
        {
            // Sorts the caller's list in place by |IsFinish * 3 - 2|. IsFinish 1 gives 1, 0 gives
            // 2, and 2 gives 4, so tasks order as 1, then 0, then 2. List.Sort is unstable, so
            // equal tasks keep no fixed order.
            list.Sort((TaskTableConfig s1, TaskTableConfig s2) =>
            {
                return Mathf.Abs(s1.IsFinish * 3 - 2) - Mathf.Abs(s2.IsFinish * 3 - 2);
            });
        }
        // The dot is fully opaque when any task in the group has IsFinish 1, and transparent
        // otherwise.
        tipsSprite[0].alpha = CheckTipsShow(list)? 1 : 0;
        mainTaskView.ResetAllItem<TaskTableConfig>(list);

        //日常
        if(currTasks != null && currTasks.ContainsKey(1))
        {
            list = currTasks[1];
        }
        else
        {
            list = nullList;
        }
        if (list != null)
        {
            list.Sort((TaskTableConfig s1, TaskTableConfig s2) =>
            {
                return Mathf.Abs(s1.IsFinish * 3 - 2) - Mathf.Abs(s2.IsFinish * 3 - 2);
            });
        }
        tipsSprite[1].alpha = CheckTipsShow(list) ? 1 : 0;
        dayTaskView.ResetAllItem<TaskTableConfig>(list);

        //成就
        if(currTasks != null && currTasks.ContainsKey(2))
        {
            list = currTasks[2];
        }
        else
        {
            list = nullList;
        }
        if (list != null)
        {
            list.Sort((TaskTableConfig s1, TaskTableConfig s2) =>
            {
                return Mathf.Abs(s1.IsFinish * 3 - 2) - Mathf.Abs(s2.IsFinish * 3 - 2);
            });
        }
        tipsSprite[2].alpha = CheckTipsShow(list) ? 1 : 0;
        achieveView.ResetAllItem<TaskTableConfig>(list);

        //爵位
        if(currTasks != null && currTasks.ContainsKey(3))
        {
            list = currTasks[3];
        }
        else
        {
            list = nullList;
        }
        if (list != null)
        {
            list.Sort((TaskTableConfig s1, TaskTableConfig s2) =>
            {
                return Mathf.Abs(s1.IsFinish * 3 - 2) - Mathf.Abs(s2.IsFinish * 3 - 2);
            });
        }
        tipsSprite[3].alpha = CheckTipsShow(list) ? 1 : 0;
        designationView.ResetAllItem<TaskTableConfig>(list);
        // This must come after all four alpha writes, because CheckTaskTipsShow reads those alphas
        // back to set the task news flag.
        MainSceneManager.SetHasNews(NewsType.Task, CheckTaskTipsShow());
    } 

    /// <summary>
    /// Returns true when any of the four dots is lit. It indexes four entries, which InitStatic
    /// always adds.
    /// </summary>
    private bool CheckTaskTipsShow()
    {
        for (int i = 0; i < 4; i++)
        {
            if (tipsSprite[i].alpha == 1)
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// Returns true on the first task with IsFinish 1. A null or empty list returns false.
	/// </summary>
	private bool CheckTipsShow(List<TaskTableConfig> taskList)
	{
		if(taskList != null)
		{
			for(int i = 0, count = taskList.Count; i < count; i++)
			{
				if(taskList[i].IsFinish == 1)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public override void Show (bool isShow)
	{
		base.Show (isShow);
		if(isShow)
		{
			int localGuideStep = UIDataManager.Instance.localGuideStep;
			int roleLevel = UIDataManager.Instance.role.RoleInfo.Level;
			// The guide marker is switched on only at the WinBattleLvl3 guide step, and only for
			// roles of level 10 or above.
			if (localGuideStep == (int)MainGuideState.WinBattleLvl3 && roleLevel >= 10)
			{
				guide.SetActive(true);
			}
			ShowTab(currTab);
		}
	}
	
	/// <summary>
	/// Hides the menu and all four lists first, so only the chosen page ends up visible. A list
	/// page also scrolls back to the top.
	/// </summary>
	public void ShowTab(Tab tab)
	{
		currTab = tab;
		menuGO.SetActive(false);
		dayTaskView.Show(false);
		mainTaskView.Show(false);
		achieveView.Show(false);
		designationView.Show(false);
		
		switch(tab)
		{
		case Tab.Menu:
		{
			menuGO.SetActive(true);
		}
			break;
		case Tab.DayTask:
		{
			dayTaskView.Show(true);
			dayTaskView.ScrollValue = 0;
		}
			break;
		case Tab.MainTask:
		{
			mainTaskView.Show(true);
			mainTaskView.ScrollValue = 0;
		}
			break;
		case Tab.Achieve:
		{
			achieveView.Show(true);
			achieveView.ScrollValue = 0;
		}
			break;
		case Tab.Designation:
		{
			designationView.Show(true);
			designationView.ScrollValue = 0;
		}
			break;
		}
		
	}
	
	
}
