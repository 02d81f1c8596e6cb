/*
 * Holds drop settings for a grid cell object: a callback that judges a drop of one BaseItem onto
 * another, the cell's GridType and its item. Get reuses the component or adds one.
 */
using UnityEngine;

public class GridDropEvent : MonoBehaviour
{
	public delegate bool GridDrop(BaseItem source, BaseItem target);

	public GridDrop callback;

	//当前格子的类型
	public GridType type;
	public BaseItem item;

	public static GridDropEvent Get(GameObject go)
	{
		GridDropEvent script = go.GetComponent<GridDropEvent>();
		if (script == null) script = go.AddComponent<GridDropEvent>();
		return script;
	}
}
