using UnityEngine;

/// <summary>
/// The hero's picture in the skill show (EffectImageManager): Icon gets the hero's card texture,
/// and Setup makes it fully shown for the show.
/// </summary>
public class ImageEfIcon : MonoBehaviour {
    public UITexture Icon;

    void Awake() {
        if (Icon == null) {
            Icon = GetComponent<UITexture>();
        }
    }

    public void Setup() {
        gameObject.SetActive(true);
        if (Icon != null) {
            Icon.gameObject.SetActive(true);
            Icon.alpha = 1;
        }
    }
}
