/*
 * Locates the parent UiEmbattle at Start and prints this object's name on each hover change.
 */
using UnityEngine;

public class UiEnbattleOp : MonoBehaviour
{
    public MyUiGrid MyUiGrid;
    private UiEmbattle _myUiEmbattle;

    void Start()
    {
        _myUiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
    }


    void OnHover(bool isOver)
    {
        print(gameObject.name);
    }
}
