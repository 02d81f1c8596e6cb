/*
 * Declares a singleton-flag interface and the OnResLoadOK callback receiving a LoadHelper.
 */
using UnityEngine;

internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}

public delegate void OnResLoadOK(LoadHelper self);
