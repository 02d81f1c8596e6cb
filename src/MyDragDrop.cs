/*
 * Lets the player drag a card between the rows of the lineup screen found in its parents, or drop
 * it out to the bag. NGUI's press and drag events arrive here in this order: OnPress, OnDragStart,
 * OnDrag and then OnDragEnd. Each event calls a virtual hook: start, move, release and end.
 * mTouchID ties one drag to the touch that began it, and int.MinValue means no drag is running.
 * mParent and mGrid are captured at drag start. They are read again after the drop, so the end
 * step works with the grid the card landed in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyDragDrop : MonoBehaviour
{

    public enum MyRestriction
    {
        None,

        Horizontal,

        Vertical,

        PressAndHold
    }

    /// <summary>
    /// Checked only when a drag starts. Horizontal needs the horizontal movement to be at least the
    /// vertical. Vertical needs the reverse. PressAndHold needs the press to have lasted at least
    /// one second.
    /// </summary>
    public MyRestriction Restriction;

    private CardItem _cardItem;

    /// <summary>
    /// Replaced in Start by the object tagged "Bag", so any inspector value is overwritten. Cards
    /// dropped outside any container are moved under it.
    /// </summary>
    public Transform Bag;


    private UiEmbattle _uiEmbattle;

    protected Transform mTrans;


    /// <summary>
    /// Holds the parent from drag start until the release has been handled. After that it holds the
    /// parent the card was dropped into, which DoInRow then uses.
    /// </summary>
    public Transform mParent;
    /// <summary>
    /// Set during release and read in OnDragDropEnd: true means the card went to the bag and leaves
    /// the lineup.
    /// </summary>
    public bool OutRow;
    protected Collider mCollider;

    protected UIRoot mRoot;

    protected MyUiGrid mGrid;

    protected float mPressTime = 0f;

    protected UIDragScrollView mDragScrollView;

    /// <summary>
    /// int.MinValue means idle. Any other value is the touch that owns the current drag, and events
    /// from other touches are ignored.
    /// </summary>
    protected int mTouchID = int.MinValue;



    /// <summary>
    /// Caches the components this script relies on. It needs an object tagged "Bag" in the scene,
    /// because FindGameObjectWithTag returns null otherwise.
    /// </summary>
    protected virtual void Start()
    {

        _cardItem = GetComponent<CardItem>();

        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);

        Bag = GameObject.FindGameObjectWithTag("Bag").transform;

        mTrans = transform;

        mCollider = collider;

        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    void OnPress(bool isPressed)
    {
        // Only the press time is kept, for the PressAndHold check in OnDragStart.
        if (isPressed) mPressTime = RealTime.time;
    }

    void OnDragStart()
    {
        // Refuses a second drag while one touch already owns the card.
        if (!enabled || mTouchID != int.MinValue)
        {
            return;
        }

        if (Restriction != MyRestriction.None)
        {
            if (Restriction == MyRestriction.Horizontal)
            {
                var totalDelta = UICamera.currentTouch.totalDelta;
                // Example: a total delta of (3, 10) gives 3 < 10, so a Horizontal card ignores
                // this mostly vertical drag.
                if (Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (Restriction == MyRestriction.Vertical)
            {
                var totalDelta = UICamera.currentTouch.totalDelta;
                if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y))
                    return;
            }
            else if (Restriction == MyRestriction.PressAndHold)
            {
                // Example: pressed at 5.0 s and dragged at 5.6 s gives 6.0 > 5.6, so the drag is
                // refused.
                if (mPressTime + 1f > RealTime.time) return;
            }
        }

        if (mDragScrollView != null)
        {
            // Stops the drag from also scrolling the surrounding scroll view. It is re-enabled in
            // OnDragEnd.
            mDragScrollView.enabled = false;
        }

        if (mCollider != null)
        {
            // With its collider off, the card no longer catches the pointer's raycast.
            // UICamera.hoveredObject at release is then whatever lies under the card.
            mCollider.enabled = false;
        }

        mTouchID = UICamera.currentTouchID;

        // These lookups must run before the card is reparented below. Otherwise they would search
        // from the drag root instead of the card's row.
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<MyUiGrid>(mParent);

        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;


        // Flattens depth to z = 0 after the reparent.
        Vector3 posX = mTrans.localPosition;
        posX.z = 0;
        mTrans.localPosition = posX;

        NGUITools.MarkParentAsChanged(gameObject);

        OnDragDropStart();
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        // Scales the screen-pixel delta into UI units using the root found at drag start.
        OnDragDropMove(delta * mRoot.pixelSizeAdjustment);
    }

    void OnDragEnd()
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;

        // Clears ownership first, so the card can be dragged again even if the later steps change
        // its state.
        mTouchID = int.MinValue;

        if (mCollider != null) mCollider.enabled = true;

        OnDragDropRelease(UICamera.hoveredObject);

        // The release step may have reparented the card. Re-reading the parent makes mGrid the
        // destination row, or null when the new parent has no MyUiGrid above it.
        mParent = mTrans.parent;
        mGrid = NGUITools.FindInParents<MyUiGrid>(mParent);
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = true;
        }

        NGUITools.MarkParentAsChanged(gameObject);

        OnDragDropEnd();
    }

    /// <summary>
    /// Marks the lineup as dragging and selects this card. It then takes the card out of its old
    /// row, and ReSort_Null renumbers the seats of the cards left behind and slides them into
    /// place. The drag tips are not shown during guide step 4.
    /// </summary>
    protected virtual void OnDragDropStart()
    {
        CardItem.SetOff();
        if (UIDataManager.Instance.localGuideStep != 4)
        {
            _uiEmbattle.DragHeroTip.SetActive(true);
            _uiEmbattle.DragOutTips.SetActive(true);
        }
       

      

        _uiEmbattle.Draging = true;
        _uiEmbattle.DragObj = gameObject;
        _uiEmbattle.SelectCard(gameObject.GetComponent<CardItem>(), true);

        if (mGrid != null)
        {
            mGrid.ItemRemove(gameObject);
            mGrid.ReSort_Null(false);
        }
    }

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition += delta;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        // Uses the nearest UIDragDropContainer above the hovered object. When nothing is hovered,
        // surface is null and the card counts as dropped outside.
        var container = surface
            ? NGUITools.FindInParents<UIDragDropContainer>(surface)
            : null;
        if (container != null)
        {
            mTrans.parent = container.reparentTarget;
            OutRow = false;
        }
        else
        {
            var cardItem = gameObject.GetComponent<CardItem>();
            // A card with IsAidHeros set never goes to the bag. It returns to the parent it had
            // when the drag started.
            if (cardItem.IsAidHeros)
            {
                mTrans.parent =mParent ;
                OutRow = false;
            }
            else
            {
                mTrans.parent = Bag;
                OutRow = true;
            }
        }
    }

    /// <summary>
    /// Hides the drag tips and then chooses an outcome. Guide step 4 always reseats the card in
    /// Row1, ordered by hero Character. Otherwise an OutRow card is removed from the lineup, and
    /// any other card is placed into the row it landed in.
    /// </summary>
    protected virtual void OnDragDropEnd()
    {
        _uiEmbattle.DragHeroTip.SetActive(false);
        _uiEmbattle.DragOutTips.SetActive(false);

        if (UIDataManager.Instance.localGuideStep == 4)
        {
            _uiEmbattle.AutoSortSeat();
            mGrid = _uiEmbattle.Row1;
            mGrid.ReSort_Auto(gameObject, false);
            _uiEmbattle.SetSeatsEffect();
        }
        else
        {
            if (!DataSource.XinShouStep1Finish)
            {
                DataSource.XinShouStep1Finish = true;
            }

            if (OutRow)
            {
                DoOutRow();
            }
            else
            {
                DoInRow();
            }
        }
    }

    /// <summary>
    /// Takes the hero off the card and out of the lineup, clears the drag state, refreshes the seat
    /// effects and selects another card.
    /// </summary>
    void DoOutRow()
    {
        var cardItem = gameObject.GetComponent<CardItem>();
        cardItem.RemoveHero();

        _uiEmbattle.Draging = false;
        _uiEmbattle.DragObj = null;
        _uiEmbattle.RemoveHero(gameObject);
        _uiEmbattle.SetSeatsEffect();
        _uiEmbattle.SelectOne(); 
    }

    void DoInRow()
    {
        // Does nothing when the drop target has no MyUiGrid above it.
        if (mGrid == null) return;


        _uiEmbattle.Draging = false;
        _uiEmbattle.DragObj = null;

        // Adds the card to the destination row and orders it by x position. If the row already
        // holds three cards, the last one moves to the other row.
        mGrid.ReSort_BasePos(gameObject);
        _uiEmbattle.SetSeatsEffect();

        
        _uiEmbattle.CheckWarningTips();
        // Keeps the destination parent's local position fixed for 0.3 s while the row settles.
        StartCoroutine(Reset(mParent, ( mParent).transform.localPosition));

    }


    /// <summary>
    /// Writes the same local position every frame. The loop never ends by itself: the CloseIE call
    /// scheduled here stops it after 0.3 s.
    /// </summary>
    IEnumerator Reset(Transform owner, Vector3 position)
    {
        Invoke("CloseIE", 0.3f);
        while (true)
        {
            owner.localPosition = position;
            yield return null;
        }
    }

    void CloseIE()
    {
        // Stops every coroutine on this component, not only Reset.
        StopAllCoroutines();
    }
}
