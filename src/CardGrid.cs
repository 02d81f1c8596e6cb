/*
 * Lays out and animates a grid of up to ten cards. Setup feeds hero configs to each card's
 * CardAnimaControl; after 1.5 s the cards tween into two rows of five and flip in one at a time,
 * and then their colliders and both buttons are enabled. Selection methods toggle card colliders,
 * and a UISprite mask fades in and out.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CardGrid : MonoBehaviour
{
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Camera;
    public GameObject AnimatCamera;
    public UISprite Mask;

    public CameraDrag DragOb;
    public List<GameObject> CardListOb;

    public int MaxPerLine;
    public float CellWidth = 150f;
    public float CellHeight = 200f;
    public float RoteTime;
    private int _depth = 1;

    public void Setup(List<HeroConfig> configs)
    {
        int i = 0;
        int m = configs.Count-1;
        // The loop always runs ten times, walking m down from the last config; the subtracted
        // offset lines the newest configs up with the card list, so with 12 configs and 10 cards,
        // configs[11] down to configs[2] land on cards 9 down to 0.
        while (true)
        {
            if (CardListOb != null)
                CardListOb[m - Mathf.Max(0, configs.Count - CardListOb.Count)].GetComponent<CardAnimaControl>().Setup(configs[m]);

            i++;
            if (i >= 10)
                break;
            m--;
        }

        StartCoroutine(AnimationGo());
    }

    IEnumerator AnimationGo()
    {
        yield return new WaitForSeconds(1.5f);
        CardSort();
        StartCoroutine(StartAnimat());
    }

    private void CardSort()
    {
        // Only local X is tweened: cards 0–4 and cards 5–9 each get x = 0, CellWidth, up to
        // 4*CellWidth, so the two rows depend on their existing Y positions.
        for (int i = 0; i < 5; i++)
        {
            LeanTween.moveLocalX(CardListOb[i], i*CellWidth, 0.3f);
        }
        for (int i = 5; i < 10; i++)
        {
            LeanTween.moveLocalX(CardListOb[i], (i-5)*CellWidth, 0.3f);
        }
    }

    void OnDisable()
    {
        Reset();            
    }

    public void SelectOne(GameObject o)
    {
        foreach (var card in CardListOb)
        {
            if (card == o)
            {
                continue;
            }
            // The chosen card keeps its current collider state; it is not re-enabled here.
            card.collider.enabled = false;
        }
    }

    public void SelectNull()
    {
        foreach (var card in CardListOb)
        {
            card.collider.enabled = false;
        }
    }

    public void SelectRever()
    {
        foreach (var card in CardListOb)
        {
            card.collider.enabled = true;
        }
        Button1.SetActive(true);
        Button2.SetActive(true);
    }

    public void Reset()             //重置
    {
        // Stopping coroutines keeps a pending StartAnimat from re-enabling colliders after the
        // grid has been disabled.
        StopAllCoroutines();
        foreach (var card in CardListOb)
        {
            card.collider.enabled = false;
        }
        Mask.alpha = 0;
    }

    public void ResetBtn()      //重置按钮
    {
        if (Button1 != null)
        {
            Button1.SetActive(false);
        }
        if (Button2 != null)
        {
            Button2.SetActive(false);
        }
    }

    public void CardStartAnimat()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(StartAnimat());
        }
    }

    IEnumerator StartAnimat()       //协程-创造牌的动画
    {
        int i = 0;
        while (i < CardListOb.Count)
        {
            // Each card flips 0.3 s after the previous one, and a final 1.5 s pause comes before
            // input is re-enabled.
            yield return new WaitForSeconds(0.3f);
            CardListOb[i].GetComponent<CardAnimaControl>().StartRot(CellWidth,AnimatCamera);        //调用牌动画
            i++;
        }
        yield return new WaitForSeconds(1.5f);
        SelectRever();
    }

    public void MaskOn()
    {
        // Cancelling first stops a half-finished fade from fighting the new one.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, Vlaue, 0, 1, 0.6f);
    }

    void Vlaue(float val)
    {
        Mask.alpha = val;
    }

    public void MaskOff()
    {
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, Vlaue, 1, 0, 1f);
    }

    public void Clear()
    {
        foreach (var card in CardListOb)
        {
            card.GetComponent<CardAnimaControl>().Clear();
        }
    }
}
