/*
 * Drives the settings panel: an OPEN_SYSTEM notification opens it, Init binds a SystemView to the
 * "System" center panel and seeds its music and sound sliders from AudioTool, and AddEvent wires
 * the view's callbacks back into this mediator. Each slider change copies that slider's current
 * value into AudioTool. Each reset button writes the matching default into both AudioTool and the
 * slider, and the close button closes the panel. The one shared instance is created by the static
 * Instance field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using yIRC;

/// <summary>
/// Mediator for the settings panel; it opens on NotifyDef.OPEN_SYSTEM and writes the slider values
/// straight into AudioTool.
/// </summary>
public class SystemMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "SystemMediator";

    private SystemView view;
    /// <summary>
    /// These are the reset targets. Nothing in this class changes them, so a reset sets the volume
    /// to 1.
    /// </summary>
    private float defaultMusicVolume = 1;
    private float defaultSoundVolume = 1;

    public SystemMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = NotifyDef.OPEN_SYSTEM;
    }

    /// <summary>
    /// 单例。
    /// </summary>
    public readonly static SystemMediator Instance = new SystemMediator();

    //================================接收通知========================================

    /// 列出关注的通知。
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotifyDef.OPEN_SYSTEM);
        return list;
    }

    /// 处理接收到的通知。
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_SYSTEM:
                OpenView();
                break;
        }
    }

    //=====================================自定义==========================================
    protected override void Init()
    {
        go = UITool.FindUIGameObject("System", UITool.PanelType.Center);
        // view and baseView refer to the same SystemView, so the base mediator and the typed
        // callbacks below work on one panel.
        baseView = view = new SystemView(go);
    
        // Both sliders are seeded from AudioTool here.
        view.settingView.musicVolume = AudioTool.musicVolume;
        view.settingView.soundVolume = AudioTool.soundVolume;

        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.settingView.changeMusic = ChangeMusicVolume;
        view.settingView.onClickMusicResetBtn = ResetMusicVolume;
        view.settingView.changeSound = ChangeSoundVolume;
        view.settingView.onClickSoundResetBtn = ResetSoundVolume;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;
        }
    }
   
    /// <summary>
    /// The param is ignored and the value is read back from the slider, so AudioTool takes what the
    /// slider shows at the moment of the change.
    /// </summary>
    private void ChangeMusicVolume(object param)
    {
        AudioTool.musicVolume = view.settingView.musicVolume;
    }

    private void ResetMusicVolume()
    {
        AudioTool.musicVolume = defaultMusicVolume;
        view.settingView.musicVolume = defaultMusicVolume;
    }

    private void ChangeSoundVolume(object param)
    {
        AudioTool.soundVolume = view.settingView.soundVolume;

    }
    private void ResetSoundVolume()
    {
        AudioTool.soundVolume = defaultSoundVolume;
        view.settingView.soundVolume = defaultSoundVolume;
    }
}
