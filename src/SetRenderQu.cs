/*
 * About 0.1 s after Start, sets the render queue of the shared material to RenderQu + 3000.
 */
using UnityEngine;

public class SetRenderQu : MonoBehaviour
{
    public int RenderQu;

    void Start()
    {
        Invoke("Set", 0.1f);
    }
    public void Set()
    {
        if (renderer != null)
        {

            // This changes the shared material, so every renderer using it is affected. RenderQu
            // 10 gives queue 3010.
            renderer.sharedMaterial.renderQueue = RenderQu + 3000;
        }
    }
}
