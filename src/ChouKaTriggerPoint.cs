/*
 * Prints a fixed debug message whenever another collider enters this object's trigger.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = System.Object;
using Random = System.Random;

public class ChouKaTriggerPoint : MonoBehaviour
{

	void OnTriggerEnter(Collider target)
	{
		print("sdfsdfds");
	}
}
