/*
 * Start and Update are empty, so this component has no behaviour of its own.
 */
using UnityEngine;

public class TuPoAnimation : MonoBehaviour
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
