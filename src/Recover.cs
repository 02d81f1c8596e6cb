/*
 * Runs a revive prompt with a five-second countdown. Awake wires the Commit and Cancel click
 * handlers and starts the count. Commit reports a revive to GameManager, while Cancel or the
 * countdown running out reports a game over. Both paths close the prompt first.
 */
using UnityEngine;

public class Recover : MonoBehaviour {

    public GameManager GameManager;
    public GameObject Cancel;
    public GameObject Commit;
    public UILabel CountLabel;
    
    GameObject _gameObject;
	void Awake () {
        UIEventListener.Get(Commit).onClick = On_ClickRecover;
        UIEventListener.Get(Cancel).onClick = On_ClickCancel;
           _gameObject = gameObject;
        StartCount();
	}

    public void StartCount() {
        _gameObject.SetActive(true);
        CountLabel.text = "5";
        InvokeRepeating("Count",1,1);
    }
    void On_ClickRecover(GameObject ob) {
        CloseUi();
        SendPlayerTeamRecoverMs();
    }
    void On_ClickCancel(GameObject ob) {
        CloseUi();
        SendGameOverMs();
    }
    void Count() {
        // The counter is read back from the label text itself. It shows 5 at the start, 4 after 1
        // s, and 0 after 5 s; at the 6 s tick it reaches −1 and the game ends.
        short MyCount = System.Convert.ToInt16(CountLabel.text);
        MyCount--;
        if (MyCount<0) {
            CloseUi();
            SendGameOverMs();
            return;
        }
        CountLabel.text = MyCount.ToString ();
    }
    void SendGameOverMs() {
        GameManager.GetReviveMs(false);
    }
    void SendPlayerTeamRecoverMs() {
        GameManager.GetReviveMs(true);
    }
    void CloseUi() {
        // CancelInvoke with no arguments stops every pending Invoke on this component, including
        // the repeating Count, before the prompt hides.
        CancelInvoke();
        _gameObject.SetActive(false);
    }
}
