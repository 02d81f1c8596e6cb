/*
 * Wraps a button and an input label under the given object and forwards clicks on the button as
 * the button object's name through onClickBtn.
 */
using UnityEngine;

public class AidSelectItem : BaseView
{
    public StringDelegate onClickBtn;

    public GameObject Receivebtn;

    public UILabel input;

    private Transform[] gifTransforms = new Transform[6];

    #region 构造和初始化
    public AidSelectItem(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// 初始化静态属性
    /// </summary>
    protected override void InitStatic()
    {
        Receivebtn = mTrans.Find("Button").gameObject;
        input = mTrans.Find("Input/Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(Receivebtn).onClick = OnClickBtn;
    }
    #endregion

    #region 点击 事件
    private void OnClickBtn(GameObject source)
    {
        // When no handler is assigned, clicks are dropped.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    #endregion
}
