using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// The line-up screen's short hint: a text that shows for a while, with a button that leads to
/// the bag or the shop when the hint is about them.
/// </summary>
public class HintManager : MonoBehaviour {

    public enum JumpType {
        None,
        Bag,
        Shop,
    }

    public UILabel Label;
    public GameObject JumpButton;
    public float ShowTime = 2f;
    private JumpType _jump;

    /// <summary>Shows text; the jump button only when there is somewhere to go.</summary>
    public void Hint(string text, JumpType jump = JumpType.None) {
        _jump = jump;
        gameObject.SetActive(true);
        if (Label == null) {
            Label = GetComponentInChildren<UILabel>();
        }
        if (Label != null) {
            Label.text = text;
        }
        if (JumpButton != null) {
            JumpButton.SetActive(jump != JumpType.None);
            UIEventListener.Get(JumpButton).onClick = Jump;
        }
        CancelInvoke("Close");
        Invoke("Close", ShowTime);
    }

    void Jump(GameObject button) {
        switch (_jump) {
            case JumpType.Bag:
                Facade.Instance.SendNotification("OPEN_BAG_SELECT");
                break;
            case JumpType.Shop:
                Facade.Instance.SendNotification("OPEN_NEWSHOP");
                break;
        }
        Close();
    }

    void Close() {
        gameObject.SetActive(false);
    }
}
