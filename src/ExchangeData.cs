using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// ProtoMember numbers are the wire tags; renumbering or reusing one breaks existing data.
/// </summary>
[ProtoContract]
public class DataHeader {
    [ProtoMember(1)]
    public ExchangeMethod method;

    [ProtoMember(2)]
    public string roleId;
    [ProtoMember(3)]
    public string enemyid;

    [ProtoMember(4)]
    //本次获取消息的时间
    public long severTicks;

    [ProtoMember(5)]
    public List<int> noticeTypeList;

    [ProtoMember(6)]
    public Dictionary<LimitIdEum, LimitConfig> LimitDic;
}

[ProtoContract]
public class ExchangeData {
    [ProtoMember(1)]
    public DataHeader header;

    [ProtoMember(2)]
    public string body;
}
