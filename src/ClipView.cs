/*
 * Shows a scrollable list of data objects inside an NGUI scroll panel, reusing a pool of item
 * views. InitStatic reads the panel, scroll direction, hidden Item template and panel corners. The
 * constructor then builds the lists and hands itemList and itemVOList to a MyUIWrap on ItemRoot.
 * Add, remove and reset calls change the data; most end in VOChange, which moves surplus views to
 * an inactive pool and updates the wrap's line count. Views are created only up to itemMax,
 * however much data there is.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ClipView : BaseView {
    public BaseItem.Create createItem;
    public BaseItem.OnClick onClickItem;

    public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

    /// <summary>
    /// Must be at least 1, because InitPos divides by it as an integer.
    /// </summary>
    protected int maxPerLine = 1;
    bool mHorizontal;

    /// <summary>
    /// Stays 1 until Padding or MaxPerLine is set, since only UpdateItemMax changes it. Until then
    /// at most one view is created.
    /// </summary>
    protected int itemMax = 1; 
    protected int countMax;

    private UIScrollView mScrollView;
    private UIPanel mPanel;
    private MyUIWrap wrapCom;

    private Vector3[] corners;
    private Vector3 panelStartPos;
    private Vector3 panelStartClipOffset;

    protected Vector2 ceilSize;
    protected Vector2 itemSize;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

    public BaseItem focusItem;

    public List<BaseItem> itemList;
    protected Queue<BaseItem> itemPoolQueue;
    /// <summary>
    /// itemVOList holds the data that drives the list. itemVOBackList keeps the last full list
    /// passed to ResetAllItem, so CountMax can refill slots from it.
    /// </summary>
    protected List<object> itemVOList;
    protected List<object> itemVOBackList;

    protected GameObject itemRoot;
    protected GameObject itemPoolRoot;
    protected GameObject itemGO;

    public ClipView(GameObject go) :base(go) {
        itemList = new List<BaseItem>();
        itemPoolQueue = new Queue<BaseItem>();
        itemVOList = new List<object>();
        itemVOBackList = new List<object>();

        itemPoolRoot = new GameObject("PoolRoot");
        UITool.AddChild(itemPoolRoot, mGO);
        itemPoolRoot.SetActive(false);

        // Runs after InitStatic, so itemRoot and ceilSize already hold the values found there.
        wrapCom = MyUIWrap.Get(itemRoot);
        wrapCom.ceilSize = ceilSize;
        wrapCom.Init(itemList, itemVOList);
    }

    public Vector2 Padding {
        set {
            // For example, a 100 by 80 item with padding (10, 10) gives 110 by 90 cells.
            this.ceilSize = this.itemSize + value;
            this.wrapCom.ceilSize = this.ceilSize;
            this.UpdateItemMax();
        }
    }

    public int MaxPerLine {
        set {
            this.maxPerLine = value;
            this.wrapCom.maxPerLine = value;
            this.UpdateItemMax();
        }
    }

    public int CountMax {
        get { return this.countMax; }
        set {
            if (this.countMax != value) {
                // Growing pads itemVOList with itemVOBackList entries at the same index, or null
                // past its end. For example, with 3 entries, 3 backed up and a new value of 5,
                // indexes 3 and 4 get null. Shrinking only stores the number.
                if (this.countMax < value) {
                    object vo = null;
                    while (this.itemVOList.Count < value)
                        this.AddItem(this.itemVOBackList.Count > this.itemVOList.Count ?
                            this.itemVOBackList[this.itemVOList.Count] : vo);
                }
                this.countMax = value;
                this.VOChange();
            }
        }
    }

    public bool IsOpen {
        get { return mGO.activeSelf; }
    }

    public float ScrollValue {
        get { return wrapCom.scrollValue; }
        set { wrapCom.scrollValue = value; }
    }

    protected override void InitStatic() {
        mPanel = mTrans.Find("Panel").GetComponent<UIPanel>();
        panelStartClipOffset = (Vector3)mPanel.clipOffset;
        panelStartPos = mPanel.cachedTransform.localPosition;

        mScrollView = mPanel.GetComponent<UIScrollView>();
        mScrollView.momentumAmount = 40;
        mHorizontal = mScrollView.movement == UIScrollView.Movement.Horizontal;

        itemGO = mTrans.Find("Item").gameObject;
        itemSize = (Vector2)(itemGO.collider as BoxCollider).size;
        ceilSize = itemSize;
        UIDragScrollView dsView = itemGO.GetComponent<UIDragScrollView>();
        if (dsView != null)
            dsView.scrollView = mScrollView;

        NGUITools.SetActive(itemGO, false);

        itemRoot = mTrans.Find("Panel/ItemRoot").gameObject;
        itemRoot.transform.position = itemGO.transform.position;

        corners = mPanel.worldCorners;
        for (int i = 0; i < 4; i++) {
            Vector3 v = corners[i];
            v = this.mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }
    }

    public void ResetAllItem<T>(List<T> voList) {
        if (voList == null)
            return;

        // Silences the VOChange calls made by the helpers below, so recycling happens once at the
        // end.
        ignoreVOChange = true;
        this.itemVOBackList = voList.ConvertAll<object>((T t) => { return t; });
        int oldCount = this.itemVOList.Count;
        int newCount = voList.Count;
        int minCount = Mathf.Min(oldCount, newCount);
        int difference = Mathf.Abs(oldCount - newCount);
        T[] array = voList.ToArray();
        // Overlapping slots only have their data replaced; views are not rebuilt here.
        for (int i = 0; i < minCount; i++)
            ResetItemAt(array[i], i);
        if (oldCount < newCount)
            this.AddItem<T>(voList.GetRange(oldCount, difference));
        else if (oldCount > newCount) {
            // With countMax above newCount, the list keeps countMax slots: entries past countMax
            // are dropped and the slots between newCount and countMax are reset to null.
            if (this.countMax <= newCount)
                this.RemoveItemRange(newCount, difference);
            else {
                this.RemoveItemRange(this.countMax, oldCount - this.countMax);
                for (int i = newCount; i < this.countMax; i++)
                    this.ResetItemAt(null, i);
            }
        }
        ignoreVOChange = false;
        VOChange();
    }

    public void ResetItemAt(object vo, int index) {
        int count = this.itemVOList.Count;
        if (count > 0) {
            // An out-of-range index writes to the nearest end, so index 10 on a list of 4 writes
            // slot 3. An empty list is left unchanged, and no VOChange follows.
            index = Mathf.Clamp(index, 0, count - 1);
            this.itemVOList[index] = vo;
        }
    }

    public void AddItem<T>(List<T> voList) {
        T[] array = voList.ToArray();
        for (int i = 0, count = array.Length; i < count; i++)
            this.AddItem(array[i]);
        this.VOChange();
    }

    public void RemoveItemAt(int index) {
        int count = this.itemVOList.Count;
        if (index >= 0 && index < count)
            this.itemVOList.RemoveAt(index);
        this.VOChange();
    }

    public void RemoveTheEnd() {
        int count = this.itemVOList.Count;
        if (count > 0)
            this.itemVOList.RemoveAt(count - 1);
        this.VOChange();
    }

    public void RemoveItemRange(int index, int count) {
        int total = this.itemVOList.Count;
        if (index >= 0 && index < total) {
            // The count is cut to what remains: with 6 entries, index 4 and count 5, two entries
            // are removed.
            count = Mathf.Min(count, total - index);
            this.itemVOList.RemoveRange(index, count);
        }
        this.VOChange();
    }

    /// <summary>
    /// Recomputes positions from each view's stored grid cell, for example after Padding changes
    /// the cell size.
    /// </summary>
    public void Reposition() {
        BaseItem[] array = itemList.ToArray();
        for (int i = 0, count = array.Length; i < count; i++) {
            BaseItem item = array[i];
            ResetPos(item);
        }
    }

    void AddItem<T>(T vo) {
        itemVOList.Add(vo);
        if (itemList.Count >= itemMax) //item显示不完,不创建新的Item
            return;

        BaseItem item;
        // A pooled view is reparented and given the new data through ResetItemVO. Otherwise the
        // hidden template is cloned and built by createItem, or as a plain BaseItem.
        if (itemPoolQueue.Count > 0) {
            item = (BaseItem)itemPoolQueue.Dequeue();
            UITool.AddChild(item.cachedGO, itemRoot);
            item.ResetItemVO(vo);
        }
        else {
            GameObject newGo = UnityEngine.Object.Instantiate(itemGO) as GameObject;
            UITool.AddChild(newGo, itemRoot);
            item = (createItem != null) ? createItem(newGo, vo) : new BaseItem(newGo, vo);
        }
        // Matches the view's visibility to ItemRoot and replaces any click handler left from
        // earlier use.
        item.Show(itemRoot.activeSelf);
        item.SetClickFunc(this.OnClickItem);
        item.index = itemList.Count;
        itemList.Add(item);
        InitPos(item, item.index);
    }

    void UpdateItemMax() {
        // Counts how many cells fit along the scroll axis, using the distance between corners 0
        // and 2. For example, a horizontal panel 500 wide with 110-wide cells fits 4.55 lines.
        // itemMax is then ceil(6.55) = 7, times maxPerLine 2, giving 14.
        float totalLen = mHorizontal ?
                (corners[2].x - corners[0].x) / this.ceilSize.x :
                (corners[2].y - corners[0].y) / this.ceilSize.y;
        this.itemMax = Mathf.CeilToInt(totalLen + 2) * this.maxPerLine;

        this.wrapCom.itemMax = this.itemMax;
        this.wrapCom.viewLine = totalLen;

        this.wrapCom.totalLine = Mathf.CeilToInt((float)this.itemVOList.Count / (float)this.maxPerLine); //行数
    }

    bool ignoreVOChange;
    void VOChange() {
        if (ignoreVOChange)
            return;
        RecycleItem();
        this.wrapCom.totalLine = Mathf.CeilToInt((float)this.itemVOList.Count / (float)this.maxPerLine); //行数
        // Writes the current scroll value back, so the wrap's setter runs with the new line count.
        this.ScrollValue = wrapCom.scrollValue;
    }

    void RecycleItem() {
        // Parks views from the end until there are no more views than data entries. Show follows
        // the inactive pool root, so parked views end up hidden.
        while (itemList.Count > itemVOList.Count) {
            BaseItem item = itemList[itemList.Count - 1];
            UITool.AddChild(item.cachedGO, itemPoolRoot);
            item.Show(itemPoolRoot.activeSelf);
            itemPoolQueue.Enqueue(item);
            itemList.Remove(item);
        }
    }

    void OnClickItem(BaseItem source) {
        focusItem = source;
        if (onClickItem != null)
            onClickItem(source);
    }

    void InitPos(BaseItem item, int index) {
        Vector3 v = Vector3.back;
        // index / maxPerLine is integer division, so the line number is already whole. For
        // example, vertical with maxPerLine 3 and index 7 gives cell (1, 2), placed at (110, -220)
        // with 110 cells. Vector3.back sets z to -1.
        item.posIndex = mHorizontal ?
            new Vector2(Mathf.CeilToInt((float)(index / this.maxPerLine)), index % this.maxPerLine) :
            new Vector2(index % this.maxPerLine, Mathf.CeilToInt((float)(index / this.maxPerLine)));
        v.x = item.posIndex.x * this.ceilSize.x;
        v.y = -item.posIndex.y * this.ceilSize.y;
        item.LocalPos = v;
    }

    void ResetPos(BaseItem item) {
        Vector3 v = Vector3.back;
        v.x = item.posIndex.x * this.ceilSize.x;
        v.y = -item.posIndex.y * this.ceilSize.y;
        item.LocalPos = v;
    }
}
