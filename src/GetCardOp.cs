/*
 * Counts CardAdd calls and shows the running total on the label.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GetCardOp :MonoBehaviour
{
    public UILabel Value;
    public int Count;

    public void CardAdd(RoleData roleData)
    {
        Count++;
        Value.text = Count.ToString();
    }
}
