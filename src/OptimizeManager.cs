/*
 * Survives scene loads and, while enabled, forces a garbage collection every second, starting one
 * second after it is enabled.
 */
using UnityEngine;

public class OptimizeManager : MonoBehaviour {

	void Start () {
        DontDestroyOnLoad(gameObject);
	}
	void OnEnable () {
        InvokeRepeating("CollectRes",1,1);
	}
	void OnDisable () {
        CancelInvoke("CollectRes");
	}

    void CollectRes() {
        System.GC.Collect();
    }
}
