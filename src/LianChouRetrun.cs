/*
 * Hides the assigned Root object when an OnClick message reaches this object.
 */
using UnityEngine;

public class LianChouRetrun : MonoBehaviour {

    public GameObject Root;


    void OnClick() {
        Root.SetActive(false);
    }
}
