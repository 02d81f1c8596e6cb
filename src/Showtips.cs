using UnityEngine;

/// <summary>
/// The shared shop tip with the picked item's count, name and cost. Labels not set in the scene
/// are taken from the children "Num", "Name" and "Cost".
/// </summary>
public class Showtips : MonoBehaviour
{
    public UILabel ImagenumLabel;
    public UILabel ImagenameLabel;
    public UILabel ImagecostLabel;

    void Awake()
    {
        if (ImagenumLabel == null) ImagenumLabel = transform.Find("Num").GetComponent<UILabel>();
        if (ImagenameLabel == null) ImagenameLabel = transform.Find("Name").GetComponent<UILabel>();
        if (ImagecostLabel == null) ImagecostLabel = transform.Find("Cost").GetComponent<UILabel>();
    }
}
