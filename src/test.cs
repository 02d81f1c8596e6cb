/*
 * Editor test hooks run from the component's Inspector context menu: one loads the shop item list
 * and opens the new shop view, and the others print the results of string splitting and length
 * sorting.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using PureMVC.Patterns;

public class test : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    private void OnGUI()
    {

    }

    [ContextMenu("test2")]
    void test2()
    {
        Debug.Log("打开新商店界面");

        UITool.ShowLoading(true);

        // The callback receives the loaded list or null; on success the data is stored in
        // UIDataManager before OPEN_NEWSHOP is sent.
        Cmds1.GetShopItemList((p) =>
        {
            if (p != null)
            {
                UIDataManager.Instance.ShopItemListConfig = p;
                UIDataManager.Instance.NewShopItemConfigDictionary = p.ShopItemList;

                UITool.ShowLoading(false);

                Facade.Instance.SendNotification(NotifyDef.OPEN_NEWSHOP);
            }

            else
            {
                Debug.LogError("what the fuck");
            }
        });

    }

    [ContextMenu("TestString")]
    void TestString()
    {
        string soureString = "           我擦，    ，            我不擦！";

        // Splits on full-width commas and spaces and drops empty pieces, so the sample yields two
        // tokens.
        string[] splitStrings = soureString.Split(new string[] { "，", " " },System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string str in splitStrings)
        {
            print(str);
        }

    }
    [ContextMenu("TestNull")]
    void TestNull()
    {

        List<string> strList = new List<string> { "dsajdsajdkjsadjals", "hello", "dsjakdsadk" ,"a","dsahjdhasjkhdjsadakdhsalhfhksfh"};

        // Comparing b to a sorts by length descending, so the longest string prints first; the
        // count logged afterwards is 5.
        strList.Sort((a, b) =>
        {
            return b.Length.CompareTo(a.Length);
        });


        foreach(string str in strList)
        {
            if(!string.IsNullOrEmpty(str))
            Debug.Log(str);
        }

        Debug.Log(strList.Count);

    }

}
