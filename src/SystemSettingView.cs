/*
 * Settings view for music and sound. InitStatic finds each group's reset button and slider, and
 * the volume properties read and write the slider values directly. Reset clicks are forwarded to
 * the public delegates only when a listener has set them. ChangeMusic and changeSound register a
 * slider change handler through UIChangeEvent.
 */
using UnityEngine;

/// <summary>
/// 系统设置界面
/// </summary>
public class SystemSettingView : BaseView
{
    public VoidDelegate onClickMusicResetBtn;
    public VoidDelegate onClickSoundResetBtn;

    GameObject musicResetBtn;
    GameObject soundResetBtn;

    UISlider musicSlider;
    UISlider soundSlider;

    public SystemSettingView(GameObject go)
        : base(go)
    {

    }

    /// <summary>
    /// Write-only. It needs InitStatic to have run first, since it passes musicSlider to
    /// UIChangeEvent.Add.
    /// </summary>
    public ObjectDelegate changeMusic
    {
        set
        {
            UIChangeEvent.Add(musicSlider, value, null);
        }
    }

    public ObjectDelegate changeSound
    {
        set
        {
            UIChangeEvent.Add(soundSlider, value, null);
        }
    }

    /// <summary>
    /// Reads and writes the slider directly, so the returned value includes any change the user
    /// made by dragging.
    /// </summary>
    public float musicVolume
    {
        set
        {
            musicSlider.value = value;
        }
        get
        {
            return musicSlider.value;
        }
    }

    public float soundVolume
    {
        set
        {
            soundSlider.value = value;
        }
        get
        {
            return soundSlider.value;
        }
    }

    protected override void InitStatic()
    {
        Transform tr = mTrans.Find("Music");

        musicResetBtn = tr.Find("Btn_Reset").gameObject;
        musicSlider = tr.Find("Slider").GetComponent<UISlider>();

        tr = mTrans.Find("Sound");
        soundResetBtn = tr.Find("Btn_Reset").gameObject;
        soundSlider = tr.Find("Slider").GetComponent<UISlider>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent tempEvent = MouseClickEvent.Get(musicResetBtn);
        tempEvent.onClick = OnClickMusicResetBtn;

        tempEvent = MouseClickEvent.Get(soundResetBtn);
        tempEvent.onClick = OnClickSoundResetBtn;
    }

    void OnClickMusicResetBtn(GameObject source)
    {
        if (onClickMusicResetBtn != null)
        {
            onClickMusicResetBtn();
        }
    }

    void OnClickSoundResetBtn(GameObject source)
    {
        if (onClickSoundResetBtn != null)
        {
            onClickSoundResetBtn();
        }
    }
}
