/*
 * Logs a message when any of four NGUI toggles in TabList becomes checked, wiring one handler per
 * toggle to its onChange list.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToggleTest : MonoBehaviour
{

    /// <summary>
    /// Needs at least four entries, each carrying a UIToggle, because indices 0 to 3 are read
    /// directly.
    /// </summary>
    public List<GameObject> TabList;

    // Use this for initialization
    void Start()
    {
       
    }

    void dosomething1()
    {
        
        // onChange fires on both checking and unchecking, so the value check limits the log to the
        // checked state.
        if (TabList[0].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第一个状态");
        }
    }
    void dosomething2()
    {

        if (TabList[1].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第二个状态");
        }
    }
    void dosomething3()
    {

        if (TabList[2].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第三个状态");
        }
    }
    void dosomething4()
    {

        if (TabList[3].GetComponent<UIToggle>().value)
        {
            Debug.Log("改变第四个状态");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Registration happens in Update, so it runs every frame rather than once in Start.
        EventDelegate.Add(TabList[0].GetComponent<UIToggle>().onChange, new EventDelegate.Callback(dosomething1));
        EventDelegate.Add(TabList[1].GetComponent<UIToggle>().onChange, new EventDelegate.Callback(dosomething2));
        EventDelegate.Add(TabList[2].GetComponent<UIToggle>().onChange, new EventDelegate.Callback(dosomething3));
        EventDelegate.Add(TabList[3].GetComponent<UIToggle>().onChange, new EventDelegate.Callback(dosomething4));
    }
}
