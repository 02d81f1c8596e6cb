using System;
using System.IO;
using ProtoBuf;
using Xunit;

public class ProtoTests
{
    [Fact]
    public void SerializeObject()
    {
        var u = new User { _id = "a", name = "bob" };
        var ms = new MemoryStream();
        Serializer.Serialize<object>(ms, u);
        ms.Position = 0;
        Assert.Equal("bob", Serializer.Deserialize<User>(ms).name);
        var ms2 = new MemoryStream();
        Serializer.Serialize<object>(ms2, "nick");
        ms2.Position = 0;
        Assert.Equal("nick", Serializer.Deserialize<string>(ms2));
    }
}
