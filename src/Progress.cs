using UnityEngine;

/// <summary>
/// A loading screen with a bar, a percent label and a tips label (children "Slider",
/// "Slider/Label" and "Tips"). Update takes the part done, from 0 to 1.
/// </summary>
public class Progress
{
    protected GameObject mGO;
    protected Transform mTrans;
    public UILabel tipsLabel;
    protected UISlider slider;
    protected UILabel percentLabel;
    protected bool isShow;

    public Progress(GameObject go)
    {
        mGO = go;
        mTrans = go.transform;
        Transform tr = mTrans.Find("Tips");
        if (tr != null) tipsLabel = tr.GetComponent<UILabel>();
        tr = mTrans.Find("Slider");
        if (tr != null)
        {
            slider = tr.GetComponent<UISlider>();
            Transform label = tr.Find("Label");
            if (label != null) percentLabel = label.GetComponent<UILabel>();
        }
        mGO.SetActive(false);
    }

    /// <summary>
    /// Shows the screen with the bar at 0.
    /// </summary>
    public virtual void Show()
    {
        isShow = true;
        mGO.SetActive(true);
        Update(0);
    }

    public virtual void Close()
    {
        isShow = false;
        mGO.SetActive(false);
    }

    /// <summary>
    /// Values outside 0..1 are clamped; 0.74 shows "74%".
    /// </summary>
    public virtual void Update(float value)
    {
        value = Mathf.Clamp01(value);
        if (slider != null) slider.value = value;
        if (percentLabel != null) percentLabel.text = Mathf.RoundToInt(value * 100) + "%";
    }
}
