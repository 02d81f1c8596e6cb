/*
 * Click handler that passes the click on to ChooseTeamManager.Rest.
 */
using UnityEngine;

public class TeamFrame : MonoBehaviour {
    public ChooseTeamManager ChooseTeamManager;
    public void OnClick()
    {
        ChooseTeamManager.Rest();        
    }
}
