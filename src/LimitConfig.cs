/*
 * Protobuf contract for a feature's open flag and description, with GetLimitId mapping the base
 * item's string id onto a LimitIdEum value.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class LimitConfig : ConfigBaseItem
{

    [ProtoMember(2)]
    public String Discribe {get;set;}

    [ProtoMember(3)]
    public int IsOpen
    {
        get;
        set;
    }

    /// <summary>
    /// Maps each of the ten known ids to its enum member; any other id, null included, throws an
    /// Exception that names the id.
    /// </summary>
    public LimitIdEum GetLimitId()
    {
        switch (_id)
        {
            case "7010":
                return LimitIdEum.DailyTask;
            case "3010":
                return LimitIdEum.Floor;
            case "6010":
                return LimitIdEum.Friend;
            case "5020":
                return LimitIdEum.GoToEnemy;
            case "1010":
                return LimitIdEum.Helper;
            case "2010":
                return LimitIdEum.Jjc;
            case "4010":
                return LimitIdEum.LimitStage;
            case "5010":
                return LimitIdEum.StrongeEnemy;
            case "8010":
                return LimitIdEum.Talent;
            case "9010":
                return LimitIdEum.Sociaty;
            default:
                throw new Exception("存在未处理的系统等级开放:"+_id);
        }
    }
}
