/*
 * Drives the country info panel. On Start it wires the close and join buttons and fills two grids
 * with placeholder content: twenty ranking rows and ten reward entries. Close plays the click
 * sound and hands closing back to WarManager.Init. Join only logs and plays the sound. SetInfo
 * writes the count and bonus texts into the first two labels.
 */
using UnityEngine;

public class WarCountryInfoManager : MonoBehaviour 
{
    [SerializeField]
    public GameObject WarCountryInfoRankingPrefab;
    /// <summary>
    /// SetInfo needs at least two labels.
    /// </summary>
    [SerializeField]
    public UILabel[] Labels;
    [SerializeField]
    public UIButton CloseBtn;
    [SerializeField]
    public UIButton AddBtn;

    [SerializeField]
    public UIGrid Grid;


    [SerializeField]
    public GameObject RewardPrefab;
    [SerializeField]
    public UIGrid RewardGrid;
	// Use this for initialization
	void Start () {
        EventDelegate.Add(AddBtn.onClick,ClickAdd);
        EventDelegate.Add(CloseBtn.onClick, ClickClose);
        InitPrefab();
        InitRewardPrefab();
	}

    private void ClickClose()
    {
        Debug.Log("关闭国家信息!");
        AudioTool.PlaySound("Ui_button.mp3");
        WarManager.Init.CloseWarCountryInfo();
    }

    private void ClickAdd()
    {
        Debug.Log("确定加入!");
        AudioTool.PlaySound("Ui_button.mp3");
    }

    public void SetInfo(string count, string bonus)
    {
        Labels[0].text = count;
        Labels[1].text = bonus;
    }

    /// <summary>
    /// 初始化前20王战争排名信息
    /// </summary>
    private void InitPrefab()
    {
        // Rows are generated only when the grid has no children, so children already in the scene
        // prevent generation.
        if (Grid.transform.childCount == 0)
        {
            WarCountryInfoRankingManager temp = null;
            GameObject obj = null;
            for (int i = 0; i < 20; i++)
            {
                obj = Instantiate(WarCountryInfoRankingPrefab) as GameObject;
                if (WarCountryInfoRankingPrefab == null)
                {
                    Debug.Log("WarCountryInfoRankingPrefab is null!");
                    return;
                }

                // Assigning transform.parent keeps the world transform, so local position and
                // scale are reset afterwards to sit the row in the grid.
                obj.transform.parent = Grid.transform;
                obj.transform.name = i.ToString();
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                temp = obj.GetComponent<WarCountryInfoRankingManager>();
                // Every label in row i shows the index itself, so row 3 reads 3 in all four
                // columns.
                temp.SetWarCountryInfoRanking(i.ToString(), i.ToString(), i.ToString(), i.ToString());
            }
            // Tells UIGrid to lay out the new children.
            Grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 初始化奖励信息
    /// </summary>
    private void InitRewardPrefab()
    {
        GameObject obj = null;
        WarRewardManager temp = null;
        for (int i = 0; i < 10; i++)
        {
            obj = Instantiate(RewardPrefab) as GameObject;
            if (obj == null)
            {
                Debug.Log("RewardPrefab is null!");
                return;
            }
            // Names run "2" to "11"; one-digit names get a leading zero, so i = 0 gives "02" and i
            // = 8 keeps "10".
            obj.transform.name = (i + 2).ToString();
            if (obj.transform.name.Length < 2)
            {
                obj.transform.name = "0" + obj.transform.name;
            }
   
            obj.transform.parent = RewardGrid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            temp = obj.GetComponent<WarRewardManager>();
            // The ranking passed is 2 to 11, so only the first two entries get a prize title; the
            // rest hide labels[0].
            temp.SetWarReardInfo("chongzhi_baiwanjinbi", (i + 2), "元宝:" + i);
        }
        RewardGrid.repositionNow = true;
    }
}
