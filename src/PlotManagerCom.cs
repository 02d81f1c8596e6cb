/*
 * Holds references to the UI of a fight scene. In Awake it finds the object named "_GameManager"
 * and makes the exit button call Exit. ActiveExitButton shows the exit button only after
 * GameManager reports the server data has arrived. Until then it polls once a second. When
 * DataSource.HasAidHero is set, it also sends a FRIEND_ADD_AID notification.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;

public class PlotManagerCom : MonoBehaviour
{

    public TimeCount Clock;

    public GameObject PauseButton;

    public GameObject SkillBackSprite;

    public FightSignal FightSignal;

    public Recover Recover;

    public UIPanel FadeIn;

    public GameObject ScreenMask;

    public GameObject ExitButton;
    public GameObject HintServerError;
    public GameManager GameManager;


	// Use this for initialization
	void Awake () {

        // An object named "_GameManager" carrying a GameManager component must exist.
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        if (ExitButton)
        {
            UIEventListener.Get(ExitButton).onClick = Exit;
        }
    }
	
	
    public void ActiveExitButton()
    {
        if (GameManager.HasGetServerMs)
        {
            if (DataSource.HasAidHero)
            {
                Facade.Instance.SendNotification("FRIEND_ADD_AID",UIDataManager.Instance.AidRole);
            }
            ExitButton.SetActive(true);
        }
        else
        {
            StartCoroutine(WaitGetServerMs());
        }
        
    }
    public void Exit(GameObject ob = null)
    {
        GameManager.ExitFightScence();
        ExitButton.SetActive(false);
    }

    public void FailConnect()
    {
        Facade.Instance.SendNotification("OPEN_LOGIN");
    }

    /// <summary>
    /// Checks once a second. Once the data is there, it calls ActiveExitButton again and stops.
    /// </summary>
    private IEnumerator WaitGetServerMs()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!GameManager.HasGetServerMs)
            {
                continue;
            }
            ActiveExitButton();
            yield break;
        }
    }

}
