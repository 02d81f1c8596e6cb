using System.Collections.Generic;

/// <summary>
/// One game server from Res/Xml/ServerList.xml: id (Server_id), shown name, address (IP, the
/// http root that requests are sent to, e.g. "http://127.0.0.1:8090"), state type and sort order.
/// </summary>
public class ServerVO
{
    public string id;
    public string name;
    public string IP;
    public int type;
    public int sort;

    public ServerVO(Dictionary<string, string> node)
    {
        id = Get(node, "Server_id");
        name = Get(node, "name");
        IP = Get(node, "IP").TrimEnd('/');
        int.TryParse(Get(node, "type"), out type);
        if (!int.TryParse(Get(node, "sort"), out sort)) int.TryParse(id, out sort);
    }

    static string Get(Dictionary<string, string> node, string key)
    {
        string value;
        return node.TryGetValue(key, out value) && value != null ? value : string.Empty;
    }

    /// <summary>
    /// Higher sort first, so the first server is the recommended one.
    /// </summary>
    public static int Sort(ServerVO a, ServerVO b)
    {
        return b.sort.CompareTo(a.sort);
    }
}
