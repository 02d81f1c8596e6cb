/*
 * Broadcasts cooldown pause, start and resume to every UISeat in Seats.
 */
using UnityEngine;

public class IconRoot : MonoBehaviour
{
    public Color DieColor;
    public UISeat[] Seats;

    public void StopCd()
    {
        for (int i = 0; i < Seats.Length; i++)
        {
            Seats[i].StopCd();
        }
    }

    public void StartCd()
    {

        for (int i = 0; i < Seats.Length; i++)
        {
            // Set through the property, so each seat's TryCdRun check can still refuse the change.
            Seats[i].UiState = UISeat.State.CdRun;
        }
    }

    public void ContinueCd()
    {
        for (int i = 0; i < Seats.Length; i++)
        {
            Seats[i].Cd_Continue();
        }
    }

}
