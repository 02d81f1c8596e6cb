/*
 * The "fight" context-menu entry starts a fight for chapter 30, stage 1, and from its callback
 * reports a three-star win for the same stage, with null error callbacks.
 */
using UnityEngine;

public class fatlintest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    [UnityEngine.ContextMenu("fight")]
    public void fight()
    {
        Cmds1.Fight(30, 1, (o) =>
        {
            WinInfo winInfo = new WinInfo()
            {
                Chapter = 30,
                Stage = 1,
                Star = 3
            };
            Cmds1.Win(winInfo, (tt) =>
                {

                }, null);
        }, null);
    }
}
