using UnityEngine;

/// <summary>
/// The hero's name banner in the skill show (EffectImageManager): the picture of the name of the
/// hero with the given id, from Resources/FightHeroWord.
/// </summary>
public class ImageEfWord : MonoBehaviour {
    public UITexture Word;

    public void Setup(string heroId) {
        if (Word == null) {
            Word = GetComponent<UITexture>();
        }
        if (Word != null) {
            Word.mainTexture = Resources.Load("FightHeroWord/" + heroId) as Texture;
            Word.alpha = 1;
        }
    }
}
