/*
 * Registers this object as DataSource.SaveScence and keeps it and its three panels alive across
 * scene loads.
 */
using UnityEngine;

public class UiScence : MonoBehaviour
{
	public GameObject ChouKa;
	public GameObject JinHua;
	public GameObject LianChou;
	private int stage;
	// Use this for initialization
	void Start () 
	{
		DataSource.SaveScence=gameObject;
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(ChouKa);
		DontDestroyOnLoad(JinHua);		
		DontDestroyOnLoad(LianChou);
	}
}
