using UnityEngine;

/// <summary>
/// Holds the sign-in reward tip of the login award screen ("LoginAward"). Fields not set in the
/// scene are taken from the children of "Showtips".
/// </summary>
public class LoginAwardMamager : MonoBehaviour
{
    public GameObject showtips;
    public UISprite showtipsLogo;
    public UILabel showtipsLabel1;
    public UILabel showtipsLabel2;
    public UILabel showtipsAmount;
    public UILabel showtipsTimes;
    public UILabel ShowtipsUiLabel3;

    void Awake()
    {
        if (showtips == null) showtips = transform.Find("Showtips").gameObject;
        Transform tr = showtips.transform;
        if (showtipsLogo == null) showtipsLogo = tr.Find("Logo").GetComponent<UISprite>();
        if (showtipsLabel1 == null) showtipsLabel1 = tr.Find("Label1").GetComponent<UILabel>();
        if (showtipsLabel2 == null) showtipsLabel2 = tr.Find("Label2").GetComponent<UILabel>();
        if (showtipsAmount == null) showtipsAmount = tr.Find("Amount").GetComponent<UILabel>();
        if (showtipsTimes == null) showtipsTimes = tr.Find("Times").GetComponent<UILabel>();
        if (ShowtipsUiLabel3 == null) ShowtipsUiLabel3 = tr.Find("Label3").GetComponent<UILabel>();
        showtips.SetActive(false);
    }
}
