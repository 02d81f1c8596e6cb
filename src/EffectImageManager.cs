/*
 * Plays a skill cut-in. A partner card image slides vertically into view, and 0.2 seconds later a
 * name strip slides in horizontally with a sound. Each part holds for its keep time, then either
 * returns to its start or exits to the mirrored start coordinate, optionally fading its panel.
 * Setup loads the card texture and name before UiAnimation runs. Start must have cached both
 * panels, because the fade and alpha-reset callbacks write to them.
 */
using UnityEngine;

public class EffectImageManager : MonoBehaviour
{
    public Camera MainCamera;
    public GameManager GameManager;

    [Header("图片特效初始化参数")]
    public float IconTimeIn;
    public float IconTimeOut;

    public float WordTimeOut;
    public float WordTimeIn;

    public float IconKeepTime;
    public float WordKeepTime;

    public float IconDisTime;
    public float WordDisTime;

    [Header("伙伴图标")]
    public ImageEfIcon ImageEfIcon;

    [Header("伙伴名子")]
    public GameObject Word;
    public Vector3 WordStartPos;
    public Vector3 WordEndPos;

    [Header("伙伴图条")]
    public GameObject Icon;
    public Vector3 IconStartPos;
    public Vector3 IconEndPos;

    [Header("偏移方向")]
    public float MoveDic;

    [Header("动画运动曲线")]
    public AnimationCurve IconCurve;
    public AnimationCurve WordCurve;
    public bool bWordComeBack;
    public bool bImageComeBack;
    private UIPanel wordPanel;
    private UIPanel iconPanel;


    public bool bWordDis;
    public bool bImageDis;

    void Start()
    {
        Icon.transform.localPosition = IconStartPos;
        Word.transform.localPosition = WordStartPos;

        wordPanel = Word.GetComponent<UIPanel>();
        iconPanel = Icon.GetComponent<UIPanel>();
    }

    public void UiAnimation()
    {
        // This cancels only tweens bound to this object, which are the alpha fades of an earlier
        // run. The move tweens belong to Icon and Word and keep running.
        LeanTween.cancel(gameObject);
        GoAnimation_Icon();
        Invoke("SetWordAniDelay", 0.2f);
    }

    private void SetWordAniDelay()
    {
        GoAnimation_Word();
    }

    string _noWord = string.Empty;
    public void Setup(RoleData data)
    {
        string mId = data.HeroId;
        int quality = data.Quality;
        // A quality of 0 is treated as 5 so the image name still gets a suffix. For example, hero
        // id 12 with quality 0 builds "C12" plus the suffix for 5.
        if (quality == 0)
        {
            quality = 5;
        }

        string picName = "C" + mId + DataSource.GetImageInfo(quality);
        Icon.SetActive(true);
        Word.SetActive(true);
        ImageEfWord imageEfWordOp = Word.GetComponent<ImageEfWord>();
        imageEfWordOp.Setup(mId);

        TextureManager.Instance.card.SetTexture(picName, this.ImageEfIcon.Icon);
        this.TestFight(picName);
        this.ImageEfIcon.Setup();
    }

    /// <summary>
    /// 测试代码
    /// </summary>
    private void TestFight(string imageName) 
    {
        // If the texture is missing under Card/, the name is logged and the CardTest/ copy
        // replaces the texture set in Setup. If it is found, nothing changes here.
        Texture card = Resources.Load("Card/" + imageName) as Texture;
        if (card == null)
        {
            Debug.LogError("kongkongkon___________________" + imageName);
            Texture cardNew = Resources.Load("CardTest/" + imageName) as Texture;
            this.ImageEfIcon.Icon.mainTexture = cardNew;
        }
    }

    void SetWordPanel(float val)
    {
        wordPanel.alpha = val;
    }

    void SetIconPanel(float val)
    {
        iconPanel.alpha = val;
    }

    private void GoAnimation_Icon()
    {

        Tween_IconIn();
        Icon.SetActive(true);
    }

    private void Tween_IconOut()
    {
        // Without come-back, the icon exits to the negated start y, the side opposite its entry.
        // For example, start y 800 slides in to IconEndPos.y and then out to -800; with come-back
        // it returns to 800.
        if (!bImageComeBack)
        {
            LeanTween.moveLocalY(Icon, -IconStartPos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);
            if (bImageDis)
            {
                // The fade has no delay, so it starts during the keep time while the move tween is
                // still waiting.
                LeanTween.value(gameObject, SetIconPanel, 1f, 0f, IconDisTime);
            }
        }
        else
        {
            LeanTween.moveLocalY(Icon, IconStartPos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);
            if (bImageDis)
            {
                LeanTween.value(gameObject, SetIconPanel, 1f, 0f, IconDisTime);
            }
        }
    }

    private void Tween_IconResetPosition()
    {
        Icon.transform.localPosition = IconStartPos;
    }

    private void Tween_IconIn()
    {
        // This is the first link of the chain: in with IconCurve, then Tween_IconOut after the
        // keep delay, then a snap back to IconStartPos.
        LeanTween.moveLocalY(Icon, IconEndPos.y, IconTimeIn).setOnComplete(Tween_IconOut).setEase(IconCurve);
    }

    void AnimationEnd()
    {
    }

    void ResetAlpha() 
    {
        // Cancelling first stops any fade still running, so alpha is not pulled back below 1 after
        // the reset.
        LeanTween.cancel(gameObject);
        wordPanel.alpha = 1f;
        iconPanel.alpha = 1f;
    }

    private void GoAnimation_Word()
    {
        Tween_WorldIn();
        Word.SetActive(true);
    }

    /// <summary>
    /// The word entry also eases with IconCurve, and the sound plays as the slide begins.
    /// </summary>
    private void Tween_WorldIn()
    {
        AudioController.Play("Attack_skill_01",AudioTool.soundVolume,0,0);
        LeanTween.moveLocalX(Word, WordEndPos.x, WordTimeIn).setOnComplete(Tween_WordOut).setEase(IconCurve);
    }

    private void Tween_WordOut()
    {
        // This mirrors the icon on the x axis: the strip goes out to -WordStartPos.x, or back to
        // WordStartPos.x, after WordKeepTime.
        if (!bWordComeBack)
        {
            LeanTween.moveLocalX(Word, -WordStartPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }
        else
        {
            LeanTween.moveLocalX(Word, WordStartPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }
        // As with the icon, the fade runs immediately rather than after the keep delay.
        if (bWordDis)
        {
            LeanTween.value(gameObject, SetWordPanel, 1f, 0f, WordDisTime);
        }
    }

    private void Tween_WordResetPositon()
    {
        Word.transform.localPosition = WordStartPos;
    }
}
