// Stand-in for the TextureScale helper (resizes a Texture2D in place). Textures hold no pixels here, so
// scaling is the texture's own resize to the new size.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        tex.Resize(newWidth, newHeight);
        tex.Apply();
    }
}
