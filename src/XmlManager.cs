using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads XML data files (loaded through ResManager) into value objects. A file is registered with
/// the attribute that keys its entries and a parser that turns one entry into an object; every
/// child element of the document root is one entry, given to the parser as its attributes and
/// the inner text of its child elements.
/// </summary>
public class XmlManager
{
    public delegate object ParseNode(Dictionary<string, string> node);

    /// <summary>
    /// Asking GetVO for this key gives the whole table (entry key to object).
    /// </summary>
    public const string ALL = "[...]";

    public static readonly XmlManager Instance = new XmlManager();

    class XmlInfo
    {
        public string keyName;
        public ParseNode parser;
        public Dictionary<string, object> table;
    }

    private Dictionary<string, XmlInfo> infos = new Dictionary<string, XmlInfo>();

    public void Regsiter(string path, string keyName, ParseNode parser)
    {
        XmlInfo info = new XmlInfo();
        info.keyName = keyName;
        info.parser = parser;
        infos[path] = info;
    }

    /// <summary>
    /// Calls callBack with the table when key is "[...]", else with the entry of that key (null if
    /// there is none). The file is read once and kept; a file that cannot be read or parsed is
    /// logged and callBack is not called.
    /// </summary>
    public void GetVO(string path, string key, Action<object> callBack)
    {
        XmlInfo info;
        if (!infos.TryGetValue(path, out info))
        {
            Log.Fenmetro("XmlManager: " + path + " is not registered");
            return;
        }
        if (info.table != null)
        {
            Answer(info, key, callBack);
            return;
        }
        ResManager.Instance.GetRes(path, delegate(LoadHelper helper)
        {
            if (helper.loadError)
            {
                Log.Fenmetro("XmlManager: cannot read " + path);
                return;
            }
            try
            {
                info.table = Parse(helper.www.text, info);
            }
            catch (Exception ex)
            {
                Log.Fenmetro("XmlManager: bad xml " + path + ": " + ex.Message);
                return;
            }
            Answer(info, key, callBack);
        }, ResManager.LoadPriority.Immediate);
    }

    static void Answer(XmlInfo info, string key, Action<object> callBack)
    {
        if (callBack == null) return;
        if (key == ALL)
        {
            callBack(info.table);
        }
        else
        {
            object vo;
            callBack(key != null && info.table.TryGetValue(key, out vo) ? vo : null);
        }
    }

    static Dictionary<string, object> Parse(string text, XmlInfo info)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text.TrimStart('\uFEFF'));
        Dictionary<string, object> table = new Dictionary<string, object>();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element) continue;
            Dictionary<string, string> body = new Dictionary<string, string>();
            foreach (XmlAttribute attr in node.Attributes)
            {
                body[attr.Name] = attr.Value;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element) body[child.Name] = child.InnerText;
            }
            string key;
            if (!body.TryGetValue(info.keyName, out key)) key = table.Count.ToString();
            table[key] = info.parser != null ? info.parser(body) : body;
        }
        return table;
    }
}
