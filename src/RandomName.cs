using UnityEngine;

/// <summary>
/// Random role names: a surname and a one- or two-character given name, at most four characters
/// in all, as the register screen allows.
/// </summary>
public class RandomName
{
    static readonly string[] Surnames = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "刘", "张", "陈", "杨", "黄", "马", "诸葛", "司马", "夏侯", "欧阳" };
    static readonly string[] NameParts = { "云", "飞", "龙", "虎", "风", "雨", "天", "明", "子", "德", "文", "武", "仲", "伯", "玄", "长", "安", "平", "若", "瑜" };

    public static string GetName()
    {
        string name = Surnames[Random.Range(0, Surnames.Length)];
        int count = name.Length > 1 ? 1 : Random.Range(1, 3);
        for (int i = 0; i < count; i++)
        {
            name += NameParts[Random.Range(0, NameParts.Length)];
        }
        return name;
    }

    /// <summary>
    /// Puts a new random name into the input.
    /// </summary>
    public static void GetName(UIInput input)
    {
        if (input != null) input.value = GetName();
    }
}
