/*
 * Carries the panel mode and the "icon,shade,color" emblem string to the emblem view's setVO.
 */
using UnityEngine;

public class SetGuildIconVO {
    public GuildIconSettingView.OpenType type;

    public string iconStr;
}
