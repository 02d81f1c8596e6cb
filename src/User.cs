using System;
using ProtoBuf;

/// <summary>
/// Tags are wire numbers; renumbering breaks stored or transmitted users.
/// </summary>
[ProtoContract]
public class User {
    [ProtoMember(1)]
    public string _id { get; set; }
    [ProtoMember(2)]
    //用户名
    public string name { get; set; }
    //用户密码
    [ProtoMember(3)]
    public string pwd { get; set; }
    //上次登录时间
    [ProtoMember(4)]
    public DateTime lastLogin { get; set; }
    //设备的区分ID
    [ProtoMember(5)]
    public string deviceID { get; set; }
}
