/*
 * Only holds inspector references to two tip objects and a fight-count label.
 */
using UnityEngine;

public class PlotManagerNormal : MonoBehaviour {

    public GameObject LabelTips;

    public GameObject CutScenceTip;

    public UILabel LabelCurrentFightNum;
   


}
