/*
 * Unity component with one method that takes a string and runs an empty block when it is "1".
 */
using UnityEngine;

public class AndroidCallback:MonoBehaviour {
	void SinaWeiboCallback (string data) {
		if (data == "1") {
		}
	}
}
