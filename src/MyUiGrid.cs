/*
 * Lays out one row of the lineup. List holds the row's card objects, and their order decides both
 * the seat numbers and the slot positions. Each ReSort method may add a card and reorder List. It
 * then renumbers the seats, refreshes the warnings and moves the cards into their slots, in that
 * order. ReSort_BasePos pushes a card into GridOhter when the row already has three. Reposition is
 * a separate pass that lays out all active children in a grid and is driven by Update while the
 * component is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AddComponentMenu("NGUI/Layouts/MyUiGrid")]
public class MyUiGrid : UIWidgetContainer
{
    /// <summary>
    /// A 1-based row number. Seat numbers and slot depth are computed from it.
    /// </summary>
    public int Row;
    public bool StartReposition;
    /// <summary>
    /// The row that receives the card pushed out when this row is full.
    /// </summary>
    public MyUiGrid GridOhter;


    private bool _activeSort;
    /// <summary>
    /// Cards in seat order. Index 0 gets the first seat of the row and the slot nearest x = 0.
    /// </summary>
    public List<GameObject> List;
    private UiEmbattle _uiEmbattle;
    public List<BattleConfig> RowMs;


    public enum Arrangement
    {
        Horizontal,

        Vertical,
    }



    public Arrangement arrangement;

    // 每行多少元素
    public int maxPerLine = 0;

    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// Setting this to true enables the component, so the next Update runs Reposition. Setting it
    /// to false does nothing.
    /// </summary>
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }


    /// <summary>
    /// Every MyUiGrid that is currently enabled, kept up to date through OnEnable and OnDisable.
    /// </summary>
    public static List<MyUiGrid> GList = new List<MyUiGrid>();

    void OnDisable()
    {
        GList.Remove(this);
    }
    void OnEnable()
    {
        GList.Add(this);
    }

    bool mReposition = false;
    UIPanel mPanel;
    bool mInitDone = false;

    /// <summary>
    /// Ends by disabling the component, so Update only runs again after repositionNow is set.
    /// </summary>
    void 
    Start()
    {
        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);

        RowMs = new List<BattleConfig>();

        if (!mInitDone)
        {
            Init();
        }

        if (StartReposition)
        {
            Reposition();
        }
        enabled = false;
    }

    void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    /// <summary>
    /// Only edits List. Seats and positions stay as they were until a ReSort call.
    /// </summary>
    public void ItemRemove(GameObject ob)
    {
        if (List.Contains(ob))
        {
            List.Remove(ob);
        }
    }

    /// <summary>
    /// Asks each card for its seat config with a 1-based column. In row 2, three cards produce
    /// GetMySeat(2,1), GetMySeat(2,2) and GetMySeat(2,3).
    /// </summary>
    public List<BattleConfig> SetSeat()
    {
        var i = 1;
        RowMs.Clear();
        foreach (var o in List)
        {
            var ms = o.GetComponent<CardItem>().GetMySeat(Row, i);
            RowMs.Add(ms);
            i++;
        }
        return RowMs;
    }


    void Update()
    {
        if (mReposition) Reposition();
    }

    [ContextMenu("Execute")]
    /// <summary>
    /// Recalculate the position of all elements within the grid, sorting them alphabetically if necessary.
    /// </summary>

    public void Reposition() //重新定位
    {
        // In play mode before Init has run, the layout is deferred to the next Update.
        if (UnityEngine.Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            mReposition = true;
            return;
        }

        if (!mInitDone)
        {
            Init();
        }

        mReposition = false;
        Transform myTrans = transform;
        int x = 0, y = 0;

        // Inactive children are skipped and do not take a cell. With Horizontal, maxPerLine 2 and
        // 200-unit cells, the children go to (0,0), (200,0) and (0,-200). Vertical swaps the x and
        // y roles.
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!NGUITools.GetActive(t.gameObject))
                continue;

            float depth = t.localPosition.z;
            var v = ((int)arrangement == (int)Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            t.localPosition = v;

            // When maxPerLine is 0, the wrap never happens and all children stay on one line.
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }


            // Turning each child off and on makes its components run their OnDisable and OnEnable
            // handlers after the move.
            t.gameObject.SetActive(false);
            t.gameObject.SetActive(true);

        }

        if (mPanel != null)
            mPanel.ConstrainTargetToBounds(myTrans, true);


    }

    /// <summary>
    /// Appends the card without checking for duplicates or row size. It then orders the row by
    /// ascending hero Character.
    /// </summary>
    public void ReSort_Auto(GameObject ob, bool noAnimation = false)
    {
        SetTargetInfo(ob);
        SortList_BaseChar();
        RestSeat();
        SetPosition(noAnimation);
    }

    public void ReSort_BasePos(GameObject ob, bool noAnimation = false)
    {
        // A card already in the row is ignored, and nothing is re-sorted.
        if (List.Contains(ob)) return;

        // With three cards present, the last one is handed to GridOhter.ReSort_BasePos. That row
        // may pass a card on in the same way.
        if (List.Count == 3)
        {
            RemoveObToOtherRow();
        }
        SetTargetInfo(ob);
        SortList_BasePos();
        RestSeat();
        CheckWarning();
        SetPosition(noAnimation);
    }

    public void ReSort_Null(bool noAnimation = false)
    {
        RestSeat();
        CheckWarning();
        SetPosition(noAnimation);
    }

    /// <summary>
    /// When the card is already present, only the positions are refreshed. Otherwise the card is
    /// appended at the end without sorting.
    /// </summary>
    public void ReSort_Add(GameObject ob, bool noAnimation = false)
    {
        if (List.Contains(ob))
        {
            SetPosition(noAnimation);
            return;
        }
        SetTargetInfo(ob);
        RestSeat();
        CheckWarning();
        SetPosition(noAnimation);
    }

    /// <summary>
    /// Moves the card to the lineup's bag and re-lays the remaining cards.
    /// </summary>
    public void Remove(GameObject ob)
    {
        if (!List.Contains(ob))
        {
            return;
        }


        List.Remove(ob);
        ob.transform.parent = _uiEmbattle.Bag;
        ReSort_Null();
    }

    /// <summary>
    /// Empties the list only. The card objects keep their parents and positions.
    /// </summary>
    public void Clear()
    {
        if (List.Count == 0) return;
        List.Clear();
    }


    private void RemoveObToOtherRow()
    {
        if (List.Count != 0)
        {
            GameObject ob = List[List.Count - 1];
            List.Remove(ob);
            GridOhter.ReSort_BasePos(ob);
        }
    }

    private void SortList_BasePos()
    {
        // Sorts by descending local x. For x = -400 and x = -200 the result is positive, so -200
        // comes first. The int cast truncates, so differences under 1 count as equal.
        List.Sort(delegate(GameObject o1, GameObject o)
                                {
                                    return (int)(o.transform.localPosition.x - o1.transform.localPosition.x);
                                });
    }

    private void SortList_BaseChar()
    {
        List.Sort(delegate(GameObject o, GameObject o1)
                                {
                                    // Sorts by ascending hero Character.
                                    return o.GetComponent<CardItem>().MyHerosMs.hero.Character - o1.GetComponent<CardItem>().MyHerosMs.hero.Character;
                                });
    }

    /// <summary>
    /// Appends the card and makes this grid its parent. It then turns the card off and on, so its
    /// components run their OnDisable and OnEnable handlers.
    /// </summary>
    private void SetTargetInfo(GameObject target)
    {
        List.Add(target);

        target.transform.parent = transform;
        target.SetActive(false);
        target.SetActive(true);
    }

    private void RestSeat()
    {
        for (var i = 0; i < List.Count; i++)
        {
            var cardItem = List[i].GetComponent<CardItem>();
            if (cardItem.MyHerosMs != null)
            {
                // The seat is (Row-1)*3 + i + 1. For Row 2 and i = 1, that is 3 + 1 + 1 = 5. A
                // card without MyHerosMs keeps its old seat but still uses up an index.
                cardItem.MyHerosMs.seat = (Row - 1) * 3 + i + 1;
                cardItem.MyHeroSeat = (Row - 1) * 3 + i + 1;
            }
        }

        // Looks up the lineup here in case this runs before Start has cached it.
        if (!_uiEmbattle)
        {


            _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
        }
        if (_uiEmbattle)
        {

            _uiEmbattle.SetLayer();
        }
    }

    /// <summary>
    /// Slots run leftward from index -1. With cellWidth 200 they sit at x = -200, -400 and -600,
    /// and every slot has z = -Row. The check below compares the card's world x with the slot's
    /// local x.
    /// </summary>
    private void SetPosition(bool noAnimation = false)
    {
        var index = -1;

        foreach (var ob in List)
        {

            var pos = new Vector3(cellWidth * index, 0, -Row);
            // A card already within 0.5 of its slot is not moved but still uses up its index, so
            // the next card takes the following slot.
            if (Mathf.Abs(ob.transform.position.x - pos.x) < 0.5f)
            {
                index--;
                continue;
            }
            if (noAnimation)
            {
                ob.transform.localPosition = pos;
            }
            else
            {
                // Springs the card to its slot with strength 15. OnFinish_Pos runs when the spring
                // finishes.
                var sp = SpringPosition.Begin(ob, pos, 15);
                sp.onFinished += OnFinish_Pos;
            }
            index--;
        }
    }


    private void CheckWarning()
    {
        foreach(var ob in List)
        {
            ob.GetComponent<CardItem>().SetWarning();
        }
    }

    /// <summary>
    /// After a spring finishes, sets the box collider centre of every card in the row to z = -2.
    /// </summary>
    private void OnFinish_Pos()
    {
        foreach (var ob in List)
        {
            BoxCollider c = ob.GetComponent<BoxCollider>();
            c.center = new Vector3(0, 0, -2);
        }
    }
}
