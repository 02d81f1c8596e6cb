using UnityEngine;

/// <summary>
/// The talk before and after a stage (RunDialogBox), made from the "RunDialogBox" prefab only when
/// DataSource.DiaList has lines for the current stage. Without lines the fight goes straight on.
/// </summary>
public class RunDialogManager : MonoBehaviour {
    public GameManager GameManager;
    public RunDialogBox IRunDialogBox;

    void Awake() {
        if (GameManager == null) {
            GameManager = GetComponent<GameManager>();
        }
        if (GameManager == null) {
            GameObject go = GameObject.Find("_GameManager");
            if (go != null) GameManager = go.GetComponent<GameManager>();
        }
    }

    static int StageKey() {
        return DataSource.CurrentEnemyZhen.Chapter * 1000 + DataSource.CurrentEnemyZhen.Stage * 10;
    }

    public void Creat_RunDialogBox() {
        if (IRunDialogBox != null) {
            return;
        }
        int key = StageKey();
        if (!DataSource.DiaList.ContainsKey(key.ToString()) && !DataSource.DiaList.ContainsKey((key + 1).ToString())) {
            return;
        }
        GameObject box = (GameObject)Instantiate(Resources.Load("RunDialogBox"));
        box.transform.parent = transform;
        box.transform.localPosition = Vector3.zero;
        IRunDialogBox = box.GetComponent<RunDialogBox>();
        box.SetActive(false);
    }

    /// <summary>The talk before the fight; GameManager.SetupNormalContinue starts the fight after it.</summary>
    public void Go_StartDialog() {
        if (IRunDialogBox == null || !DataSource.DiaList.ContainsKey(StageKey().ToString())) {
            GameManager.SetupNormalContinue();
            return;
        }
        IRunDialogBox.Setup_Start(DataSource.DiaList);
    }

    /// <summary>The talk after the win; GameManager.GameWinNormalContinue shows the result after it.</summary>
    public void Go_WinDialog() {
        if (IRunDialogBox == null) {
            GameManager.GameWinNormalContinue();
            return;
        }
        IRunDialogBox.Setup_Win(DataSource.DiaList);
    }
}
