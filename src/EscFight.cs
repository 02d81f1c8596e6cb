/*
 * On the first click, hides this button and asks SceneControl to load the UI level with a null
 * argument. _hasClick blocks repeated loads.
 */
using UnityEngine;

public class EscFight : MonoBehaviour
{
    private bool _hasClick = false;

    void OnClick()
    {
        if (_hasClick == false)
        {
            _hasClick = true;
            this.gameObject.SetActive(false);

            SceneControl.Instance.LoadUILevel(null);
        }
    }
}
