/*
 * Keeps a list of target objects sorted by distance from this object, and draws three buttons
 * whose clicks call the method tagged with the matching TargetFilter code. The attribute stores an
 * integer code on a method, and BtnClicked finds that method by reflection over the public methods
 * and invokes it with no arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
/************************ TargetFilterAttribute 目标过滤属性 *************************/
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public class TargetFilterAttribute : Attribute
{
    private int _filterTypeCode;

    public TargetFilterAttribute(int type)
    {
        _filterTypeCode = type;
    }

    public int FilterTypeCode
    {
        get { return _filterTypeCode; }
    }
} 

public class GoodScript: MonoBehaviour
{
    public List<GameObject> TargetList = new List<GameObject>(); 

    public void TargetAdd(GameObject o)
    {
        // Duplicate objects are ignored, so each object appears in the list once.
        if (!TargetList.Contains(o))
        {
            TargetList.Add(o);
            if (TargetList.Count > 1)
            {
                // Sorts nearest first, using positions at the moment of this addition; the list is
                // not re-sorted when objects move later.
                TargetList.Sort((a, b) => Vector3.Distance(a.transform.position, transform.position).CompareTo(Vector3.Distance(b.transform.position, transform.position)));
            }
        }  
        
    }

    void TestPrefas()
    {
        PlayerPrefs.SetInt("QQQ is SB",304);
        var str = "dsfsfsd|sdfsfds";
        var arr = str.Split('|');
    }

    [TargetFilter(0)]
    public void FindSingle()
    {
        Debug.Log("FindSingle");
    }

    public void Shit()
    {
        Debug.Log("Shit");
    }

    [TargetFilter(1)]
    public void FindCouple()
    {
        Debug.Log("FindCouple");
    }

    [TargetFilter(2)]
    public void FindMultiply()
    {
        Debug.Log("FindMultiply");
    }

    void BtnClicked(int type)
    {
        // Takes the first public method, in GetMethods order, whose TargetFilter code equals type;
        // for example, type 1 reaches FindCouple.
        var method = GetType().GetMethods().First(o => Attribute.GetCustomAttribute(o, typeof(TargetFilterAttribute)) != null && ((TargetFilterAttribute)Attribute.GetCustomAttribute(o, typeof(TargetFilterAttribute))).FilterTypeCode == type);
        if(method != null)method.Invoke(this, new object[]{});
    }

    void OnGUI()
    {
        // The buttons stack 50 pixels apart at the left edge, and each one passes the code of its
        // tagged method.
        if(GUI.Button(new Rect(0,0,100,45),"Single"))
        {
            BtnClicked(0);
        }
        if (GUI.Button(new Rect(0, 50, 100, 45), "Couple"))
        {
            BtnClicked(1);
        }
        if (GUI.Button(new Rect(0, 100, 100, 45), "Multiply"))
        {
            BtnClicked(2);
        }
    }
}
