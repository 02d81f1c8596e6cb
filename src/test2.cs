/*
 * Drag-drop item component with test hooks. Start prints nested loop counters; "hhh" stops the
 * color tween and sets the texture back to the tween's starting color. "yyyy" requests the stage
 * list for chapter 1 and, in its callback, reports three-star wins for stages 3 to 8 of chapter 1
 * and stage 1 of chapter 2.
 */
using UnityEngine;

public class test2 : UIDragDropItem
{
    public SkeletonAnimation MySkeletonAnimation;

    private System.Action gogogo;
    private System.Action gogogo1;

    // Use this for initialization
    void Start()
    {
        // The inner loop breaks at j == 4, so each of the 9 outer passes prints jfor0 to jfor3,
        // giving 9 "ifor" lines and 36 "jfor" lines.
        for (int i = 0; i < 9; i++)
        {
            print("ifor" + i);

            for (int j = 0; j < 9; j++)
            {
                if (j == 4)
                    break;
                print("jfor" + j);
            }
        }
    }


    [UnityEngine.ContextMenu("hhh")]
    public void hhh()
    {
        // The tween is disabled first so it does not change the color again after the reset; the
        // method assumes both components are on this object.
        gameObject.GetComponent<TweenColor>().enabled = false;
        gameObject.GetComponent<UITexture>().color = gameObject.GetComponent<TweenColor>().from;
    }

    [ContextMenu("yyyy")]
    public void yyyy()
    {
        Cmds1.GetStageList(1, (tt) =>
        {
            WinInfo winInfo11 = new WinInfo()
            {
                Chapter = 1,
                Stage = 3,
                Star = 3
            };
            // The seven Win calls are issued one after another inside the stage-list callback, and
            // none of them waits for an earlier Win's callback.
            Cmds1.Win(winInfo11, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo112 = new WinInfo()
            {
                Chapter = 1,
                Stage = 4,
                Star = 3
            };
            Cmds1.Win(winInfo112, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo113 = new WinInfo()
            {
                Chapter = 1,
                Stage = 5,
                Star = 3
            };
            Cmds1.Win(winInfo113, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo114 = new WinInfo()
            {
                Chapter = 1,
                Stage = 6,
                Star = 3
            };
            Cmds1.Win(winInfo114, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo115 = new WinInfo()
            {
                Chapter = 1,
                Stage = 7,
                Star = 3
            };
            Cmds1.Win(winInfo115, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo116 = new WinInfo()
            {
                Chapter = 1,
                Stage = 8,
                Star = 3
            };
            Cmds1.Win(winInfo116, (o) =>
            {
                ;
            }, null);

            WinInfo winInfo119 = new WinInfo()
            {
                Chapter = 2,
                Stage = 1,
                Star = 3
            };
            Cmds1.Win(winInfo119, (o) =>
            {
                ;
            }, null);
        }, null);
    }

    void Go()
    {
        print(0);
    }
    void Go1()
    {
        print(1);
    }
}
