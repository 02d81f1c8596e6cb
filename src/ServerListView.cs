/*
 * Builds the server picker: a recent slot, a recommended slot holding the first entry of the
 * server list, and a grid of the other servers cloned from the New/Btn template. Every slot is a
 * nested ServerItem that passes its ServerVO to the delegate stored by SetOnClickBtn. Grid items
 * copy that delegate inside SetData, so SetOnClickBtn must be called before SetData for them to
 * get it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerListView : BaseView
{
	public UIInput account;
    private ObjectDelegate onClickBtn;
    private ServerItem resentServer;
    private ServerItem recommendServer;
    private List<ServerItem> newServerList;
    private GameObject newBtn;

    public ServerListView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        resentServer = new ServerItem(mTrans.Find("Recent/Btn").gameObject);
        recommendServer = new ServerItem(mTrans.Find("Recommend/Btn").gameObject);
        newBtn = mTrans.Find("New/Btn").gameObject;

        newServerList = new List<ServerItem>();
    }

    public void SetOnClickBtn(ObjectDelegate onClickBtn)
    {
        this.onClickBtn = onClickBtn;
        resentServer.onClickBtn = onClickBtn;
        recommendServer.onClickBtn = onClickBtn;
    }

	public void SetData(ServerVO resent,List<ServerVO> serverList)
	{
        resentServer.SetVO(resent);
        // Entry 0 becomes the recommended server and the grid starts at index 1; a null or empty
        // list leaves the recommended slot empty and unclickable.
        recommendServer.SetVO(serverList != null && serverList.Count > 0 ? serverList[0] : null);
        if (serverList!=null)
        {
            for (int i = 1, cnt = serverList.Count; i < cnt; i++)
            {
                GameObject itemGO;
                // The first grid entry reuses the template object itself, and later entries are
                // clones placed under the same parent.
                if (i == 1)
                {
                    itemGO = newBtn;
                }
                else
                {
                    itemGO = GameObject.Instantiate(newBtn) as GameObject;
                }
				itemGO.transform.parent = newBtn.transform.parent;
				itemGO.transform.localScale = Vector3.one;
				// Two columns 500 apart and rows 100 apart going down: i=1 is placed at (-450,0),
				// i=2 at (50,0), and i=3 at (-450,-100).
				itemGO.transform.localPosition = new Vector3((i - 1) % 2 * 500 - 450, (i - 1) / 2 * -100, -1);

				ServerItem item = new ServerItem(itemGO);
				item.SetVO(serverList[i]);
                item.onClickBtn = onClickBtn;
                newServerList.Add(item);
            }
        }
	}

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // With one server or none, the grid stays empty and its container is hidden; this
            // needs SetData to have run before Show.
            if (newServerList.Count == 0)
            {
                newBtn.transform.parent.gameObject.SetActive(false);
            }
        }
    }

	class ServerItem : BaseView
	{
        public ServerVO info;
        public ObjectDelegate onClickBtn;
        private UILabel name;
        private UISprite state;
        private Collider collider;


        public ServerItem(GameObject go) : base(go)
		{

		}

		protected override void InitStatic()
		{
            name = mTrans.Find("Label").gameObject.GetComponent<UILabel>();
            state = mTrans.Find("State").gameObject.GetComponent<UISprite>();
            collider = mTrans.collider;
		}

		protected override void AddEvent()
		{
            MouseClickEvent.Get(mGO).onClick = OnBtnClicked;
		}

		private void OnBtnClicked(GameObject source)
		{
            if (onClickBtn != null)
            {
                onClickBtn(info);
            }
		}

        /// <summary>
        /// A null VO shows "无" and turns off the collider so the empty slot takes no clicks.
        /// Otherwise the state sprite is named server_state plus the type, so type 2 gives
        /// server_state2.
        /// </summary>
        public void SetVO(ServerVO info)
        {
            this.info = info;
            if (info != null)
            {
                name.text = info.name;
                collider.enabled = true;
                state.spriteName = "server_state" + info.type;
            }
            else
            {
                name.text = "无";
                collider.enabled = false;
            }
        }
	}

}
