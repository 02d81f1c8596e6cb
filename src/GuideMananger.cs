/*
 * Instantiates the DialogBox and TeachSkill prefabs from Resources as children of this object,
 * scaled 20x. Go_XiaoQiao and Go_JiangZiYa forward to TeachSkillUse on the TeachSkill instance, so
 * Creat_TeachSkillUse or an editor assignment must come first.
 */
using UnityEngine;

public class GuideMananger : MonoBehaviour {

    public GameObject InTeachUseSkill;

    public void Creat_DialogBox() {
        GameObject newTask = (GameObject)Instantiate(Resources.Load("DialogBox")); ;
        newTask.transform.parent = gameObject.transform;
        newTask.transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
        newTask.transform.localPosition = new Vector3(-11.864f, 3653f, 0.0f);
        // Go is called right after placement, so the conversation starts as soon as the box is
        // created.
        newTask.GetComponent<DialogBox>().Go();
    }
    public void Creat_TeachSkillUse() {
        InTeachUseSkill = (GameObject)Instantiate(Resources.Load("TeachSkill"));
        InTeachUseSkill.transform.parent = gameObject.transform;
        InTeachUseSkill.transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
    }
    public void Go_XiaoQiao()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().Go_XiaoQiao();
    }
    public void Go_JiangZiYa()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().Go_JiangZiYa();
    }
}
