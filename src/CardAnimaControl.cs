using UnityEngine;

/// <summary>
/// One card of the draw (CardGrid): Setup puts a hero on its face (CardMsLoad), StartRot deals it
/// into place and turns it face up, Clear turns it back and forgets the hero.
/// </summary>
public class CardAnimaControl : MonoBehaviour {
    public CardMsLoad CardMsLoad;
    public GameObject Back;
    public float RotTime = 0.3f;
    private HeroConfig _config;

    public void Setup(HeroConfig config) {
        _config = config;
        if (CardMsLoad == null) {
            CardMsLoad = GetComponentInChildren<CardMsLoad>();
        }
        if (CardMsLoad != null) {
            CardMsLoad.Setup(config, false);
            CardMsLoad.gameObject.SetActive(false);
        }
        if (Back != null) {
            Back.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the card on its y axis; at the half turn the face replaces the back. The card is drawn
    /// by animatCamera while it turns.
    /// </summary>
    public void StartRot(float cellWidth, GameObject animatCamera) {
        if (animatCamera != null) {
            gameObject.layer = animatCamera.layer;
        }
        LeanTween.rotateY(gameObject, 90f, RotTime / 2).setOnComplete(ShowFace);
    }

    void ShowFace() {
        if (Back != null) {
            Back.SetActive(false);
        }
        if (CardMsLoad != null && _config != null) {
            CardMsLoad.gameObject.SetActive(true);
        }
        LeanTween.rotateY(gameObject, 0f, RotTime / 2);
    }

    public void Clear() {
        LeanTween.cancel(gameObject);
        transform.localEulerAngles = Vector3.zero;
        _config = null;
        if (CardMsLoad != null) {
            CardMsLoad.gameObject.SetActive(false);
        }
        if (Back != null) {
            Back.SetActive(true);
        }
    }
}
