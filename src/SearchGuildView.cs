/*
 * Runs a guild search popup. It sends the typed name to the server. A non-empty result is stored
 * in the static searchResultList and the guild list tab is opened, where GuildListView.Show reads
 * the results once and then clears them. An empty result only shows a float message. Close just
 * hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class SearchGuildView : BaseView {
    public GameObject closeBtn;
    public GameObject searchBtn;
    public UILabel inputLabel;
    /// <summary>
    /// Hand-off to GuildListView, which reads it on its next show and sets it back to null.
    /// </summary>
    public static List<SociatyConfig> searchResultList;

    public SearchGuildView(GameObject go)
        : base(go) {
            
    }

    protected override void InitStatic() {
        closeBtn = mTrans.Find("Gos/Button_Close").gameObject;
        searchBtn = mTrans.Find("Button").gameObject;
        inputLabel = mTrans.Find("Input_Search/Label").GetComponent<UILabel>();
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        switch (source.name) {
            case "Button_Close":
                Show(false);
                break;

            case "Button":
                
                // When the label still holds this exact literal, the same text is shown as a float
                // message and no request is sent.
                if(inputLabel.text == "请输入公会名称"){
                    UITool.ShowFloatMsg("请输入公会名称");
                    return;
                }
                UITool.ShowLoading(true, true);
                Cmds1.GetSociatysByName(inputLabel.text, delegate(List<SociatyConfig> data)
                {
                    UITool.ShowLoading(false, true);
                    // The popup hides before the result is checked, so it closes even when nothing
                    // is found.
                    Show(false);
                    if (data.Count == 0)
                    {
                        UITool.ShowFloatMsg("没有搜索到相关公会");
                        return;
                    }
                    Debug.Log("返回公会搜索!");
                    SearchGuildView.searchResultList = data;

                    Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.GuildList);
                });
                break;

            default:

                break;

        }

    }
}
