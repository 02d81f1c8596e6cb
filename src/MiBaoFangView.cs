/*
 * Wraps the second shop tab; NewShopView only toggles its visibility.
 */
using UnityEngine;

public class MiBaoFangView : BaseView
{
    public MiBaoFangView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {

    }

}
