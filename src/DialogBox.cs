/*
 * Plays the opening tutorial conversation. Go activates the box, wires the click handlers, slides
 * tab2, shows the first line and loads the player portrait for the role's sex. Each click on
 * Dialog advances a counter through scripted lines. On the third click the box hides, tutorial
 * step 1 is saved and a flash plays, and the end of its TweenScale calls StarDialog to resume. The
 * eighth click opens the login Select tab. After each step, ManOrNpc slides in the portrait for
 * whoever is named in npcname. The pass button skips straight to step 2.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;



	public class DialogBox : MonoBehaviour 
	{
        public GameObject PassBtn;
		
		public Transform m_transform;
		public GameObject _xingkong;
		public List<GameObject> StarList;
		public GameObject tab1;
		public UITexture ManTexture;
		public UITexture NpcTexture;
		public GameObject baiguang;
		public UILabel npcname;
		public GameObject tab2;
		public UILabel detial;
		public GameObject Dialog;
		/// <summary>
		/// This is the click counter, incremented before the switch, so the first click shows case
		/// 1. Values above 8 match no case and only rerun ManOrNpc.
		/// </summary>
		int i=0;
        public GameManager GM;
        public UISprite dialogFrame;

        public Vector3 DialogMesNamePos_npc;
        public Vector3 DialogMesNamePos_man;
        public Vector3 DialogBoxPos_npc;
        public Vector3 DialogBoxPos_man;
        public Transform ManPos;
        public Transform NpcPos;


        /// <summary>
        /// This is the callback given to Cmds1.SetTutorialStep for step 1, and it stores the int it
        /// receives as the role's TutorialStep.
        /// </summary>
        static Action<int> nb = (int param) =>
        {
            UIDataManager.Instance.role.RoleInfo.TutorialStep = param;/*新手福利*/
           
        };
        /// <summary>
        /// It does the same as nb and also hides the loading indicator that OnClickPassBtn showed.
        /// </summary>
        static Action<int> nc = (int param) =>
        {
            UIDataManager.Instance.role.RoleInfo.TutorialStep = param;/*新手福利*/
            UITool.ShowLoading(false, true);
        };

		void  Awake(){
			m_transform = transform;
		}
		// Use this for initialization
		public void Go () {
			gameObject.SetActive (true);
            UIEventListener.Get(PassBtn).onClick = OnClickPassBtn;
			UIEventListener.Get(Dialog).onClick = OnDialogClick;
			ShowTab1();
			ShowDialog();
			SetManOrWoman ();

			
				
		}

		void ShowTab1(){
             LeanTween.moveLocalX(tab2, 550.1f, 0.5f);
		}
		void ShowDialog(){
            // Waits 0.5 seconds, the length of tab2's slide in ShowTab1, before raising the box.
            LeanTween.moveLocalY(Dialog, DialogBoxPos_npc.y, 0.5f).setDelay(0.5f);
            detial.text = "麻烦了，连续多次召唤让时空出现了裂缝，只有用8样宝藏的力量，把一切重置回原点……好，就这么愉快的决定了。";
			npcname.text = "左慈";
			
		}
		void OnDialogClick(GameObject ob){
			i++;
			
			switch(i){
				case 1:{
					
                    detial.text = "重置？！！谁和你决定了……你别乱……来……！";
                    // Without a nickname, the name label keeps the previous speaker.
                    if (UIDataManager.Instance.role.Nick != null)
                    {
                        npcname.text = UIDataManager.Instance.role.Nick;
                    }
					
				} break;
			    case 2:{
				    detial.text = "时间流转吧！！般若波罗蜜！！";
				    npcname.text = "左慈";
				} break;
			    case 3:{
                    // Case 3 pauses the conversation by hiding tab2 and the Dialog object itself
                    // (the collider's GameObject), so no clicks arrive until StarDialog shows them
                    // again.
                    tab2.SetActive(false);
                    Dialog.GetComponent<BoxCollider>().gameObject.SetActive(false);
                    // Step 1 goes to the server through Cmds1 with nb, and it is also kept locally
                    // in localGuideStep.
                    Cmds1.SetTutorialStep(1, nb);
                    UIDataManager.Instance.localGuideStep = 1;
                    baiguang.SetActive(true);
                    TweenScale etex = baiguang.GetComponent<TweenScale>();
                    // StarDialog runs when the flash's scale tween finishes, which continues the
                    // conversation at case 4 on the next click.
                    EventDelegate.Add(etex.onFinished, StarDialog);

				} break;
				case 4:{
					detial.text = "……停停停，听我说，本仙名叫左慈，路过萌萌国发现有异数，遂将你召唤到此地，破除异数。废话不多说了，现在你就开始拯救世界吧。";
					npcname.text = "左慈";
				} break;
				case 5:{
					detial.text = "哎？这就完了？我还什么都不清楚啊！你等等！！啊啊啊啊……";
					npcname.text = UIDataManager.Instance.role.Nick;
				} break;
				case 6:{
					_xingkong.gameObject.SetActive(false);
					// Only the first three StarList entries are toggled, so the list needs at
					// least three items.
					for(int s = 0;s<3;s++){
						StarList[s].SetActive(false);
					}
					NpcTexture.mainTexture = Resources.Load("Card/C405114")as Texture;
					detial.text = "我张角奉天承运，得到上天授予的《太平要术》一卷……只要按照卷中所述，打倒那些狗官，夺取他们手中的宝藏，世界就是我们的了！！哈哈哈哈哈……";
					npcname.text = "张角";
				} break;
				case 7:{
					detial.text = "完了完了……黄巾军就要打过来了";
					npcname.text = UIDataManager.Instance.role.Nick;
				} break;
				case 8:{
                    detial.text = "淡定淡定，有我在别担心，先选择一位妹纸作为你的侍女先吧,我在送多你一个武将，对付这些小喽啰不是问题的，上。";
					// This is the same notification the pass button sends, so both paths end in
					// the login Select tab.
					Facade.Instance.SendNotification("OPEN_LOGIN",LoginView.Tab.Select);
                    npcname.text = "左慈";

				}break;
				

			}
			// This runs after every click, including case 3 while the box is hidden.
			ManOrNpc();
		}
		void Start () {
			
		}
        void OnClickPassBtn(GameObject ob)
        { 
            // Disabling the collider lets the skip be sent only once.
            PassBtn.GetComponent<BoxCollider>().enabled = false;
            UITool.ShowLoading(true, true);
            // Skipping records step 2, one past the step 1 that case 3 saves.
            Cmds1.SetTutorialStep(2, nc);
            UIDataManager.Instance.localGuideStep = 2;
            Facade.Instance.SendNotification("OPEN_LOGIN", LoginView.Tab.Select);
        }
		void StarDialog(){
			tab2.SetActive(true);
			// This undoes what case 3 hid and turns off the flash.
			Dialog.GetComponent<BoxCollider>().gameObject.SetActive(true);
			baiguang.SetActive(false);
			_xingkong.gameObject.SetActive(true);
            // These are the same three stars that case 6 later hides again.
            for (int s = 0; s < 3; s++)
            {
                StarList[s].SetActive(true);
            }
            detial.text = "咦？这是什么地方，刚才还在刷微博，现在是……穿越了？卧槽！狐狸？妖怪？你是什么东西？！？";
            npcname.text = UIDataManager.Instance.role.Nick;
			ManOrNpc ();
		}
		void finish(){
            Facade.Instance.SendNotification("OPEN_LOGIN", LoginView.Tab.Select);

		}
        public void debug()
        {
            Debug.Log("完成最后一关新手步骤" + DataSource.Step);
        }
		void ManOrNpc(){
            // With no nickname, the speaker cannot be matched, so the layout stays as it is and an
            // error is logged.
            if (UIDataManager.Instance.role.Nick == null) { Debug.LogError("Nickname is Null!!"); return; }
			// The speaker is found by comparing the name label with the nickname. A match slides
			// the player portrait (tab1) in and pushes tab2 out to x 2000. Otherwise tab1 goes to
			// -2000 and tab2 moves to NpcPos.
			if(npcname.text == UIDataManager.Instance.role.Nick)
			{
                LeanTween.moveLocalX(detial.gameObject, DialogMesNamePos_man.x, 0.3f);
                LeanTween.moveLocalX(tab1, ManPos.localPosition.x, 0.3f);
                LeanTween.moveLocalX(tab2, 2000f, 0.3f);
			}else
			{
                LeanTween.moveLocalX(detial.gameObject, DialogMesNamePos_npc.x, 0.3f);
                LeanTween.moveLocalX(tab1, -2000f, 0.3f);
                LeanTween.moveLocalX(tab2, NpcPos.localPosition.x, 0.3f);
			}
		}
		void SetManOrWoman(){
			// Sex false loads the male portrait and true loads the female one.
			if(!UIDataManager.Instance.role.Sex){
				//man					
				ManTexture.mainTexture = Resources.Load("ShowCard/player_male")as Texture;
			}else{
				//woman
				ManTexture.mainTexture = Resources.Load("ShowCard/player_female")as Texture;
			}
		}
	}
