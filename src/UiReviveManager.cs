using UnityEngine;

/// <summary>
/// Holds the revive UI reference for UiPlotManager; it has no behaviour of its own.
/// </summary>
public class UiReviveManager : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
}
