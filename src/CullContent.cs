/*
 * Hides list items that lie well outside a clipped NGUI scroll panel and shows them again as they
 * come near. Start caches the parent panel and its scroll view, runs one culling pass, and hooks
 * the panel's clip-move callback so WrapContent reruns on every scroll. Init supplies the item
 * list and the culling margin. The panel's starting clip offset and position are kept so
 * ResetToTop can restore them.
 */
using System.Collections.Generic;
using UnityEngine;

public class CullContent : MonoBehaviour {
		private Transform mTrans;
		private UIPanel mPanel;
		private UIScrollView mScroll;
	
		//初始化的时候，cullitem的位置
		private Vector3 panelStartPos;
		private Vector3 panelStartClipOffset;
	
		private bool mHorizontal;
		/// <summary>
		/// Margin added beyond each panel edge before an item counts as outside and is culled.
		/// </summary>
		private float cullOffset;
	
		private List<BaseItem> cullItemList = new List<BaseItem>();
	
		public static CullContent Get (GameObject go)
		{
				CullContent cullContent = go.GetComponent<CullContent>();
				if (cullContent == null) cullContent = go.AddComponent<CullContent>();
				return cullContent;
		}
	
		/// <summary>
		/// The margin is twice the item's box collider size along the scroll axis, so a box 80 tall
		/// gives 160. mHorizontal is read here, so until CacheScrollView has run it is false and
		/// the y size is used.
		/// </summary>
		public void Init(List<BaseItem> cullItems, GameObject itemGO)
		{
				cullItemList = cullItems;
				Vector3 boxSize = (itemGO.GetComponent<Collider>() as BoxCollider).size;
				cullOffset = 2 * (mHorizontal ? boxSize.x : boxSize.y);
		}
	
		protected virtual void Start ()
		{
				if (!CacheScrollView())
						return;
				WrapContent();
				if (mScroll != null)
				{
						mPanel.onClipMove = OnMove;
						mScroll.restrictWithinPanel = false;
						// Spring is dropped from the drag effect; WrapContent instead turns
						// restrictWithinPanel on only while the first or last item is active.
						if (mScroll.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
								mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
				}
		}
	
		protected virtual void OnMove (UIPanel panel) { WrapContent(); }
	
		// Cache the scroll view and return 'false' if the scroll view is not found.
		protected bool CacheScrollView ()
		{
				mTrans = transform;
				mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
				panelStartClipOffset = mPanel.clipOffset;
				panelStartPos = mPanel.cachedTransform.localPosition;
				mScroll = mPanel.GetComponent<UIScrollView>();
				// Returns false when there is no scroll view or its movement is neither horizontal
				// nor vertical; Start then skips both culling and hooking the callback.
				if (mScroll == null) return false;
				if (mScroll.movement == UIScrollView.Movement.Horizontal)
				{
						mHorizontal = true;
				}
				else if (mScroll.movement == UIScrollView.Movement.Vertical)
				{
						mHorizontal = false;
				}
				else return false;
				return true;
		}
	
		//退出背包场景的时候，向上归位
		public void ResetToTop()
		{
				// Until Start has cached a scroll view this does nothing, since the panel fields
				// are not yet set.
				if (mScroll == null) return;
				for (int i = 0; i < cullItemList.Count; i++)
				{
						BaseItem item = cullItemList[i];
						NGUITools.SetActive(item.cachedGO, true, false);
				}
		
				mPanel.clipOffset = panelStartClipOffset;
				mPanel.cachedTransform.localPosition = panelStartPos;
				mScroll.UpdateScrollbars(false);
		}
	
		public void WrapContent ()
		{
				// World corners of the panel
				Vector3[] corners = mPanel.worldCorners;
				for (int i = 0; i < 4; ++i)
				{
						Vector3 v = corners[i]; 
						v = mTrans.InverseTransformPoint(v); 
						corners[i] = v;
				}
				// The corners are now in this transform's local space, so the center is the
				// midpoint of the bottom-left and top-right corners.
				Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

				if (mHorizontal)
				{
						float extents = corners[0].x - cullOffset;
						float max = corners[2].x + cullOffset;
						for (int i = 0; i < cullItemList.Count; i++)
						{
								BaseItem item = cullItemList[i];
								float posx = item.cachedTrans.localPosition.x - center.x;
								// We want to take the panel's clipOffset and needed localOffset into account
								posx += mPanel.clipOffset.x - mTrans.localPosition.x;
								
								//只有cullitem超出背包范围之后才SetActive为不显示
								if (!UICamera.IsPressed(item.cachedGO))
										NGUITools.SetActive(item.cachedGO, (posx > extents && posx < max), false);
						}
				}
				else
				{
						// Worked case: corners at y -300 and 300 with a margin of 160 keep an item
						// active while its adjusted y lies strictly between -460 and 460.
						float extents = corners[0].y - cullOffset;
						float max = corners[2].y + cullOffset;
						for (int i = 0; i < cullItemList.Count; i++)
						{
								BaseItem item = cullItemList[i];
								float posy = item.cachedTrans.localPosition.y - center.y;
								// We want to take the panel's clipOffset and needed localOffset into account
								posy += mPanel.clipOffset.y - mTrans.localPosition.y;
								// An item that is being pressed keeps its current state, so it is
								// not hidden in the middle of a drag.
								if (!UICamera.IsPressed(item.cachedGO))
										NGUITools.SetActive(item.cachedGO, (posy > extents && posy < max), false);
						}
				}
				
				if (cullItemList.Count > 0)
				{
						// Restriction is enabled while either end item is visible, letting the
						// scroll view stop at the ends, and disabled while both ends are culled.
						if (cullItemList[0].cachedGO.activeSelf || cullItemList[cullItemList.Count - 1].cachedGO.activeSelf)
								mScroll.restrictWithinPanel = true;
						else
								mScroll.restrictWithinPanel = false;
				}
		}
}
