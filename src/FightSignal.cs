using UnityEngine;

/// <summary>
/// The big sign over the fight: its start, a win or a loss in each kind of fight. Each Play* shows
/// its own child of this object (named like the signal: "Begin", "Win", "Fail" …) and hides the
/// others; the start sign goes away by itself after BeginTime.
/// </summary>
public class FightSignal : MonoBehaviour {

    static readonly string[] Signals = { "Begin", "Win", "BossWin", "PvpWin", "PvpNormalWin", "PvpFail", "Fail", "BossFail" };

    public float BeginTime = 1.5f;

    void Show(string signal) {
        CancelInvoke("Hide");
        gameObject.SetActive(true);
        foreach (string name in Signals) {
            Transform child = transform.Find(name);
            if (child != null) {
                child.gameObject.SetActive(name == signal);
            }
        }
    }

    void Hide() {
        gameObject.SetActive(false);
    }

    public void PlayBegin() {
        Show("Begin");
        Invoke("Hide", BeginTime);
    }

    public void PlayWin() { Show("Win"); }
    public void PlayBossWin() { Show("BossWin"); }
    public void PlayPvpWin() { Show("PvpWin"); }
    public void PlayPvpNormalWin() { Show("PvpNormalWin"); }
    public void PlayPvpFail() { Show("PvpFail"); }
    public void PlayFail() { Show("Fail"); }
    public void BossFail() { Show("BossFail"); }
}
