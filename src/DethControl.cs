/*
 * Puts its renderer's shared material into render queue Deth + 3000 at Start, or whenever Set is
 * called.
 */
using UnityEngine;

public class DethControl : MonoBehaviour {
    public int Deth;
    public void Set() {
        if (renderer.sharedMaterial != null) {
            renderer.sharedMaterial.renderQueue = Deth + 3000;
        }
    }
    void Start() {
        Set();
    }

}
