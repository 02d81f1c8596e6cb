using UnityEngine;

/// <summary>
/// The boss bar of a boss fight (beside PlotManagerCom, PlotManagerNormal and PlotManagerInfinite):
/// the boss's name, hit points and skill cooldown. GameManager sets it up with the boss's data;
/// the boss's hits and heals move the hit points, and its AI moves the cooldown.
/// </summary>
public class PlotManagerBoss : MonoBehaviour {
    public GameObject Boss;
    public UILabel LabelName;
    public UILabel LabelHp;
    public UISlider HpBar;
    public UISprite CdBar;

    private RoleData _roleData;

    public void Setup(RoleData roleData) {
        _roleData = roleData;
        if (LabelName != null) {
            LabelName.text = roleData.Name;
        }
        HpChange(roleData.Hp);
        ResetCd();
    }

    public void HpChange(int hp) {
        if (_roleData == null) {
            return;
        }
        int max = Mathf.Max(1, _roleData.HpMax);
        if (HpBar != null) {
            HpBar.value = Mathf.Clamp01((float)hp / max);
        }
        if (LabelHp != null) {
            LabelHp.text = Mathf.Max(0, hp) + "/" + _roleData.HpMax;
        }
    }

    /// <summary>The cooldown bar fills from empty over the boss's skill cooldown.</summary>
    public void ResetCd() {
        if (CdBar == null || _roleData == null) {
            return;
        }
        CdBar.fillAmount = 0;
        RunCd();
    }

    void RunCd() {
        LeanTween.cancel(gameObject);
        float left = (1 - CdBar.fillAmount) * _roleData.SkillCD_Use;
        LeanTween.value(gameObject, CdValue, CdBar.fillAmount, 1, Mathf.Max(0.01f, left));
    }

    void CdValue(float val) {
        CdBar.fillAmount = val;
    }

    /// <summary>point is a percent of the bar, e.g. 25 fills a quarter more.</summary>
    public void SkillCdUpSpeed(int point) {
        if (CdBar == null || _roleData == null) {
            return;
        }
        CdBar.fillAmount = Mathf.Clamp01(CdBar.fillAmount + point * 0.01f);
        RunCd();
    }

    public void SkillCdDelay(int point) {
        if (CdBar == null || _roleData == null) {
            return;
        }
        CdBar.fillAmount = Mathf.Clamp01(CdBar.fillAmount - point * 0.01f);
        RunCd();
    }
}
