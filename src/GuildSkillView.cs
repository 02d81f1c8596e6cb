/*
 * Guild skill panel that only shows and hides through BaseView, with nothing of its own.
 */
using UnityEngine;


public class GuildSkillView : BaseView
{
    public GuildSkillView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {

    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
