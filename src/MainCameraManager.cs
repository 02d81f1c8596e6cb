/*
 * Drives the camera rig between battle stages and toggles its screen mask. Start begins the main
 * music, looks up the scene's GameManager and hides the mask. MoveToFight2 and MoveToFight3 tween
 * this object's X to MiddlePos or EndPos with LeanTween. When each tween finishes, it closes the
 * cutscene tip, lets skills be used again and forces a garbage collection. MoveBack picks a return
 * duration from the stage number, then after a 2.8 second delay tweens X back to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainCameraManager : MonoBehaviour {
	public Transform UI;
    public GameObject ScreenMaskPanel;
    public UISprite FadeIn;
    public GameObject EffectPool;
    public GameObject HalfRight;
    public GameObject HalfLeft;
    public GameObject FullScreen;
    public GameManager GameManager;
    public float PunchRo;
    public List<Vector3> PosList;
    public int MiddlePos;
    public int EndPos;
    private float _durationBack;
    public float DurationToFight2;
    public float DurationToFight3;

    void Start() {
        AudioController.PlayMusic("Main_sound_02",AudioTool.soundVolume);
        // The lookup by the name "_GameManager" replaces whatever GameManager was set in the
        // inspector.
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        ScreenMaskPanel.SetActive(false);
        PosList = new List<Vector3> {
            new Vector3(0f,0f,0f),
            new Vector3(3.56f, 5f, 56.4f),
            new Vector3(3.6f,1f,53.2f),
            new Vector3(4.5f, -2.1f, 50),
            new Vector3(12.6f, 5f, 56.4f),
            new Vector3(14.6f,1f,53.2f),
            new Vector3(16.8f, -2.1f, 50),
            new Vector3(19f, 5f, 56.4f),
            new Vector3(20.8f,1f,53.2f ),
            new Vector3(23f, -2.1f, 50 ),
        };
    }
    public void MoveToFight2() {
        LeanTween.moveX(base.gameObject, MiddlePos, DurationToFight2).setOnComplete(FinishMoveToFight2);
    }
    public void MoveToFight3() {
        LeanTween.moveX(base.gameObject, EndPos, DurationToFight3).setOnComplete(FinishMoveToFight3);
    }
    /// <summary>
    /// Stage 2 returns over 4 seconds and stage 3 over 7. Any other value leaves _durationBack as
    /// set by an earlier call, or 0 if it was never set.
    /// </summary>
    public void MoveBack(int time) {
        switch (time) {
            case 2:
                _durationBack = 4;
                break;
            case 3:
                _durationBack = 7;
                break;
        }
        // Go is invoked by its name as a string, so renaming Go silently breaks the return move.
        Invoke("Go", 2.8f);


    }

    private void Go() {
        LeanTween.moveX(base.gameObject, 0, _durationBack, new object[] { "ease", LeanTweenType.linear });
    }
    /// <summary>
    /// Both finish handlers run the same three steps in the same order. Skills are re-enabled only
    /// once the camera has arrived.
    /// </summary>
    private void FinishMoveToFight2() {
        GameManager.Close_CutscenesTip();
        SkillCanUse();
        Collect();
    }
    private void FinishMoveToFight3() {
        GameManager.Close_CutscenesTip();
        SkillCanUse();
        Collect();
    }

    void SkillCanUse() {
		GameManager.SkillCanUse = true;
    }
    void Collect() {
        System.GC.Collect();
    }
    public void MaskScreenOn() {
        ScreenMaskPanel.SetActive(true);
    }
    public void MaskScreenOff() {
        ScreenMaskPanel.SetActive(false);
    }
}
