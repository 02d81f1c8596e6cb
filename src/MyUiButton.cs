/*
 * Holds the state of a lineup button. In Start it reads the player's tutorial step and shows the
 * guide object when that step is 3. GetResMs gathers the card IDs of every hero in the current
 * enemy waves and the player team, with duplicates kept. Disabling the button clears HasCommit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyUiButton : MonoBehaviour
{

    public enum ButtonType
    {
        Commit,
        Details,
        ChangeMode
    }
    public GameObject guide;

    public CardItem CurrentCard;

    public int CurrentMode;

    public GameObject CurrentOb;

    public bool HasCommit;

    private UiEmbattle _uiEmbattle;

    public UILabel MyLabel;

    public int step;

    public ButtonType MyButtonType;

    void Start()
    {

        step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
        switch (step)
        {
            case 3:
                guide.SetActive(true);
                break;
        }



    }



    /// <summary>
    /// Enemy wave card IDs come first, in wave order, followed by the player team's IDs.
    /// </summary>
    private List<string> GetResMs()
    {
        var list = new List<string>();
        foreach (var wave in DataSource.CurrentEnemyZhen.Waves)
        {
            list.AddRange(wave.Heros.Select(heroInfo => heroInfo.Value.Hero.CardId));
        }


        foreach (var battle in DataSource.CurrentPlyaerTeam)
        {
            var id = battle.hero.CardId;
            list.Add(id);
        }

        return list;
    }


    void OnDisable()
    {
        HasCommit = false;
    }


}
