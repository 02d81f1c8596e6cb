/*
 * Reuses a fixed set of item views across a longer data list inside an NGUI scroll view, and
 * drives its own scroll bar. When the panel's clip moves, WrapContent moves items that have left a
 * window around the panel centre to the opposite side and rebinds them through CheckItemMove and
 * GetVOIndex. It hides items whose data index is out of range, and UpdateScrollBar then derives
 * scrollValue from the panel offset. Setting scrollValue, or moving the bar, works the other way:
 * it moves the panel and clip offset and lays out every item again. Start's first WrapContent uses
 * whatever lists Init has supplied by then.
 */
using UnityEngine;

public class MyUIWrap : MonoBehaviour
{
  // 列表显示行数，总行数
  public int itemMax, totalLine;
  // 列显示数量
  public float viewLine;
  // 每列个数（默认1）
  public int maxPerLine = 1;
  // 每个Item的大小
  public Vector2 ceilSize;

  // UIWrapContent item 列表
  System.Collections.Generic.List<BaseItem> itemList = new System.Collections.Generic.List<BaseItem>();
  // 列表数据源。
  System.Collections.Generic.List<object> itemVOList = new System.Collections.Generic.List<object>();

  float _scrollValue;
  /// <summary>
  /// True when there are more lines than fit; totalLine 10 with viewLine 4.5 can move, while
  /// totalLine 4 with viewLine 4.5 cannot.
  /// </summary>
  public virtual bool shouldMove
  {
    get
    {
      return totalLine > viewLine;
    }
  }
  public float scrollValue
  {
    get
    {
      return _scrollValue;
    }
    set
    {
      SetScrollValue ( value );
    }
  }

  public static MyUIWrap Get ( GameObject go )
  {
    MyUIWrap comp = go.GetComponent<MyUIWrap> ();
    if ( comp == null )
    {
      comp = go.AddComponent<MyUIWrap> ();
    }
    return comp;
  }

  public void Init ( System.Collections.Generic.List<BaseItem> items, System.Collections.Generic.List<object> itemVOs )
  {
    itemList = items;
    itemVOList = itemVOs;
  }


  void Awake ()
  {
    findScroll = CacheScrollView ();
  }

  // Use this for initialization
  void Start ()
  {
    if ( Application.isPlaying )
    {
      // Without a usable scroll view the component turns itself off.
      if ( !findScroll ) { enabled = false; return; }
      WrapContent ();

      mPanel.onClipMove = OnMove;
      // At least one line is kept, so the bar size viewLine / totalLine never divides by zero.
      totalLine = totalLine > 0 ? totalLine : 1;


      if ( mScrollBar != null )
      {
        mScrollBar.onChange.Clear ();
        EventDelegate.Add ( mScrollBar.onChange, OnScrollBar );
        // The bar starts visible when it is always shown or when the content can move.
        mScrollBar.alpha = (mScroll.showScrollBars == UIScrollView.ShowCondition.Always || shouldMove) ? 1f : 0f;
        mScrollBar.barSize = viewLine / totalLine;
      }
    }
  }

  void OnDisable ()
  {
    if ( !findScroll ) return;
    mScroll.currentMomentum = Vector3.zero;
    mScroll.DisableSpring ();
  }

  void LateUpdate ()
  {
    if ( !findScroll )
      return;

    // Fade the scroll bars if needed
    if ( mScroll.showScrollBars != UIScrollView.ShowCondition.Always && mScrollBar )
    {
      float delta = RealTime.deltaTime;
      bool would = false;

      // In WhenDragging mode the bar is wanted only during a drag or while momentum is above 0.01;
      // other modes depend on shouldMove alone.
      if ( mScroll.showScrollBars != UIScrollView.ShowCondition.WhenDragging || mScroll.isDragging || mScroll.currentMomentum.magnitude > 0.01f )
        would = shouldMove;

      float alpha = mScrollBar.alpha;
      // Fades in at 6 per second and out at 3 per second, clamped to 0..1.
      alpha += would ? delta * 6f : -delta * 3f;
      alpha = Mathf.Clamp01 ( alpha );

      if ( mScrollBar.alpha != alpha )
        mScrollBar.alpha = alpha;
    }
  }


  #region ScorllView

  protected bool CacheScrollView ()
  {
    // Awake stores the result in findScroll, so later calls return at once after a success.
    if ( findScroll ) return true;

    mTrans = transform;
    mGO = gameObject;

    mPanel = NGUITools.FindInParents<UIPanel> ( gameObject );
    // The panel's starting position and clip offset are the zero point for scrollValue.
    panelStartPos = mPanel.cachedTransform.localPosition;
    panelStartClipOffset = mPanel.clipOffset;

    mScroll = mPanel.GetComponent<UIScrollView> ();

    if ( mScroll == null ) return false;

    if ( mScroll.movement == UIScrollView.Movement.Horizontal )
    {
      mHorizontal = true;
      mScrollBar = mScroll.horizontalScrollBar as UIScrollBar;
      // Clearing the scroll view's bar reference leaves the bar to this component alone.
      mScroll.horizontalScrollBar = null;
    }
    else if ( mScroll.movement == UIScrollView.Movement.Vertical )
    {
      mHorizontal = false;
      mScrollBar = mScroll.verticalScrollBar as UIScrollBar;
      mScroll.verticalScrollBar = null;
    }
    else
    {
      // Only scroll views that are purely horizontal or purely vertical are supported.
      return false;
    }

    return true;
  }


  protected virtual void OnMove ( UIPanel panel )
  {
    WrapContent ();
    UpdateScrollBar ();
  }

  protected void WrapContent ()
  {
    // With fewer views than itemMax nothing is recycled.
    if ( itemList.Count < itemMax ) return;

    // 当前panel的区域
    Vector3[] worldCorners = mPanel.worldCorners;
    for ( int j = 0; j < 4; j++ )
    {
      Vector3 a = worldCorners [ j ];
      // Corners are converted to this object's local space so they can be compared with item local
      // positions.
      a = mTrans.InverseTransformPoint ( a );
      worldCorners [ j ] = a;
    }

    //middle point
    Vector3 b = Vector3.Lerp ( worldCorners [ 0 ], worldCorners [ 2 ], 0.5f );
    int dataCount = itemVOList.Count;
    bool result = true;
    if ( mHorizontal )
    {
      // The window holds CeilToInt(viewLine + 2) cells centred on the panel; with a cell width of
      // 100 and viewLine 4.5 that is 7 cells and a half width of 350, so an item more than 350
      // left of centre jumps 700 to the right.
      float extents = ceilSize.x * Mathf.CeilToInt ( viewLine + 2 ) * 0.5f;
      float extentsD2 = extents * 2; // 已移动距离的扩展区域

      for ( int i = 0; i < itemMax; i++ )
      {
        BaseItem item = itemList [ i ];
        Transform t = item.cachedTrans;
        Vector3 localPos = t.localPosition;
        float num3 = localPos.x - b.x;

        if ( num3 < -extents )
        {
          localPos.x = localPos.x + extentsD2;
          result &= CheckItemMove ( item, localPos );
        }
        else if ( num3 > extents )
        {
          localPos.x = localPos.x - extentsD2;
          result &= CheckItemMove ( item, localPos );
        }
        else
        {
          // Items still inside the window stay put and are shown only while their slot maps to
          // data.
          int dataIndex = GetVOIndex ( item, localPos );
          NGUITools.SetActive ( t.gameObject, dataIndex >= 0 && dataIndex < dataCount, false );
        }
      }
    }
    else
    {
      float extents = ceilSize.y * Mathf.CeilToInt ( viewLine + 2 ) * 0.5f;
      float extentsD2 = extents * 2;

      for ( int i = 0; i < itemMax; i++ )
      {
        BaseItem item = itemList [ i ];
        Transform t = item.cachedTrans;
        Vector3 localPos = t.localPosition;
        float num3 = localPos.y - b.y;

        if ( num3 < -extents )
        {
          localPos.y = localPos.y + extentsD2;
          result &= CheckItemMove ( item, localPos );
        }
        else if ( num3 > extents )
        {
          localPos.y = localPos.y - extentsD2;
          result &= CheckItemMove ( item, localPos );
        }
        else
        {
          int dataIndex = GetVOIndex ( item, localPos );
          NGUITools.SetActive ( t.gameObject, dataIndex >= 0 && dataIndex < dataCount, false );
        }
      }
    }
    // If any moved item had no data, result is false and the scroll view restricts within the
    // panel, which stops the list at its ends.
    mScroll.restrictWithinPanel = !result;
  }

  void UpdateScrollBar ()
  {
    if ( shouldMove )
    {
      Vector3 lpos = mPanel.cachedTransform.localPosition - panelStartPos;
      if ( mHorizontal )
      {
        // Horizontal scrolling moves the panel left, hence the minus; with 10 lines, viewLine 4
        // and a width of 100, a panel at x -300 gives 0.5.
        _scrollValue = -lpos.x / ((totalLine - viewLine) * ceilSize.x);
      }
      else
      {
        _scrollValue = lpos.y / ((totalLine - viewLine) * ceilSize.y);
      }
      if ( mScrollBar != null )
      {
        // mIgnoreCallbacks keeps OnScrollBar from moving the panel again while the bar is set from
        // it.
        mIgnoreCallbacks = true;
        mScrollBar.value = _scrollValue;
        mScrollBar.barSize = viewLine / totalLine;
        mIgnoreCallbacks = false;
      }
    }
  }

  protected void OnScrollBar ()
  {
    if ( !mIgnoreCallbacks )
    {
      mIgnoreCallbacks = true;
      _scrollValue = mScrollBar.value;
      ScrollValueChange ();
      mIgnoreCallbacks = false;
    }
  }

  protected void ScrollValueChange ()
  {
    if ( shouldMove )
    {
      // Reverses UpdateScrollBar: the panel offset is value*(totalLine - viewLine)*cell size, and
      // the clip offset moves the opposite way so the clipped area stays in place while the
      // contents move.
      Vector2 ioffset = _scrollValue * (totalLine - viewLine) * ceilSize;
      Vector3 lpos = mPanel.cachedTransform.localPosition;
      Vector3 coffset = mPanel.clipOffset;
      if ( mHorizontal )
      {
        lpos.x = panelStartPos.x - ioffset.x;
        coffset.x = panelStartClipOffset.x + ioffset.x;
      }
      else
      {
        lpos.y = panelStartPos.y + ioffset.y;
        coffset.y = panelStartClipOffset.y - ioffset.y;
      }
      mPanel.cachedTransform.localPosition = lpos;
      mPanel.clipOffset = coffset;
    }
  }

  protected void SetScrollValue ( float tValue )
  {
    _scrollValue = tValue;
    if ( !findScroll ) return;
    mIgnoreCallbacks = true;
    if ( mScrollBar != null && mScrollBar.enabled )
    {
      mScrollBar.value = _scrollValue;
    }
    ScrollValueChange ();
    mIgnoreCallbacks = false;
    // ScrollVlaue..to viewIndex

    int voIndex = 0;
    int currLine = 0;
    int i, l, dataCount;
    for ( i = 0, l = itemList.Count, dataCount = itemVOList.Count; i < l; i++ )
    {
      BaseItem item = itemList [ i ];
      Vector3 v = Vector3.back;
      // m is the number of lines the views can shift; when there are fewer views than itemMax they
      // never shift.
      float m = (itemList.Count < itemMax) ? 0 : totalLine - viewLine - 2; // 超出移动范围
      if ( mHorizontal )
      {
        currLine = ( int ) item.posIndex.x + Mathf.FloorToInt ( _scrollValue * m );
        voIndex = currLine * maxPerLine + ( int ) item.posIndex.y;
        v.x = currLine * ceilSize.x;
        v.y = -item.posIndex.y * ceilSize.y;
      }
      else
      {
        currLine = ( int ) item.posIndex.y + Mathf.FloorToInt ( _scrollValue * m );
        voIndex = currLine * maxPerLine + ( int ) item.posIndex.x;
        v.x = item.posIndex.x * ceilSize.x;
        v.y = -currLine * ceilSize.y;
      }

      // Lines run along +x in horizontal lists and along -y in vertical ones.
      item.LocalPos = v;

      bool noData = voIndex < 0 || voIndex >= dataCount;
      NGUITools.SetActive ( item.cachedGO, !noData, false );

      if ( noData ) continue;
      UpdateItem ( item, itemVOList [ voIndex ] );
    }

  }

  protected bool CheckItemMove ( BaseItem item, Vector3 targetPos )
  {
    int index = GetVOIndex ( item, targetPos );

    // Only a slot with data is moved and rebound; otherwise the view is hidden where it is and
    // false is returned.
    bool newData = index >= 0 && index < itemVOList.Count;
    NGUITools.SetActive ( item.cachedGO, newData, false );
    if ( newData )
    {
      item.LocalPos = targetPos;
      UpdateItem ( item, itemVOList [ index ] );
      return true;
    }
    return false;
  }

  int GetVOIndex ( BaseItem item, Vector3 targetPos )
  {
    int index = 0;
    int currLine = 0;
    if ( mHorizontal )
    {
      currLine = Mathf.FloorToInt ( targetPos.x / ceilSize.x );
      index = currLine * maxPerLine + ( int ) item.posIndex.y;
    }
    else
    {
      currLine = Mathf.FloorToInt ( -targetPos.y / ceilSize.y );
      index = currLine * maxPerLine + ( int ) item.posIndex.x;
    }

    return index;
  }

  /// <summary>
  /// Override this to change how a view is filled from its data object.
  /// </summary>
  protected virtual void UpdateItem ( BaseItem item, object vo )
  {
    item.ResetItemVO ( vo );
  }

  Vector3 panelStartPos, panelStartClipOffset;
  Vector2 itemSize;

  Transform mTrans;
  GameObject mGO;
  UIPanel mPanel;
  UIScrollView mScroll;
  UIScrollBar mScrollBar;

  bool findScroll;
  bool mFirstTime = true;
  bool mHorizontal;

  bool mIgnoreCallbacks;
  #endregion ScrollView
}
