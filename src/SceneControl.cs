/*
 * Drives scene changes through the Load scene. Each transition first enters Load, where
 * OnLevelWasLoaded purges cached resources, collects the bundles for the target in loadingLevel,
 * and then loads Main or Fight through RealLoadLevel. LoadUILevel, LoadFightLevel and
 * LoadStartLevel set that target and an optional callback. The callback fires from SceneMainReady
 * after Main, or from the public SceneFightReady. GameStartEnter runs the post-login sequence:
 * static tables, three server requests, then LoadUILevel. Music volume is saved before a fight and
 * restored afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SceneControl : MonoBehaviour {
	public delegate void LoadLevelCallBack();
	
	public enum BattleType{
		Start, Level, Challenge, PaTaDup, TimeLimitDup, WeekDup,Boss
	}
	
	public const string SCENE_LOAD = "Load";
	public const string SCENE_FIGHT = "Fight";
	public const string SCENE_MAIN = "MainScene";
	public const string SCENE_GAME_START = "GameStart";
	/// <summary>
	/// Created lazily by Instance on a persistent GameObject.
	/// </summary>
	private static SceneControl instance;
	
	private string currLevel = string.Empty;
	/// <summary>
	/// Scene that RealLoadLevel loads once Load has its resources; empty means none.
	/// </summary>
	private string loadingLevel = string.Empty;
	/// <summary>
	/// Hero names whose bundles are added to the fight resource list; null is skipped.
	/// </summary>
	public List<string> heroList;
	public BattleType battleType;
	/// <summary>
	/// Set by LoadFightLevel so that returning to Main reopens the view matching battleType.
	/// </summary>
	public bool openLastView = false;
	/// <summary>
	/// Chapter bundle path, read again in the Fight scene to instantiate the stage prefab.
	/// </summary>
	private string sceneRes;
	/// <summary>
	/// Resources fetched for the current target; UnloadAssetBundle releases them 0.5 seconds after
	/// SceneFightReady.
	/// </summary>
	private List<string> resList = new List<string>();

	private int chapter;
	private int stage;
	private LoadLevelCallBack loadLevelCallBack;

	/// <summary>
	/// Volume saved before a fight, because the fight plays music at 80 percent of it.
	/// </summary>
	float musicVolume;

	public static SceneControl Instance{
		get{
			if (instance == null) {
				GameObject _sceneControl = new GameObject("SceneController");
				DontDestroyOnLoad(_sceneControl);
				instance = _sceneControl.AddComponent<SceneControl>();
			}
			return instance;
		}
	}
	
	public void SceneFightReady(){
		AudioTool.PlayMusic("Fight.mp3");
		// Scales the saved value rather than the current one, so repeated calls stay at 0.8 times
		// the saved volume; for example, 1.0 becomes 0.8.
		AudioTool.musicVolume = musicVolume * 0.8f;
		// Closes whichever bar LoadFightLevel showed for this battle type.
		if (battleType == BattleType.Boss) {
			BigBossBar.Instance.Close();
		}else {
			ProgressBar.Instance.Close();
		}
		if (loadLevelCallBack != null) {
			loadLevelCallBack();
		}
		StartCoroutine(UnloadAssetBundle());
	}
	public void GameStartEnter() {
		Debug.LogError("-----------------------------sex------------------" + UIDataManager.Instance.role.Sex);
		musicVolume = AudioTool.musicVolume;
		ProgressBar.Instance.Show();
		UIDataManager.Instance.GetBattleConfig();
		
		//载入静态表
		StartCoroutine(DataReader.ReadDataByVersion(Enter));
	}
	
	/// <summary>
	/// The three requests are issued back to back. Only the notice-list callback moves on to
	/// LoadUILevel, and it does not check whether the other two have arrived.
	/// </summary>
	private void Enter()
	{
		//载入能力显示配置文件
		ProgressBar.Instance.Update(0.74f);
		Cmds1.GetShowCard((ShowCardConfig param) => {
			UIDataManager.Instance.ShowCardConfig = param;
			ProgressBar.Instance.Update(0.83f);
		}, null);
		
		Cmds1.GetMapStarList((StageClearRecordConfig param) => {
			UIDataManager.Instance.stageClearRecord = param;
			ProgressBar.Instance.Update(0.91f);
		}, null);
		
		Cmds1.GetNoticeList((List<NoticeConfig> noticeList) => {
			UIDataManager.Instance.NoticeConfigList = noticeList;
			foreach (NoticeConfig config in noticeList) {
				// Only unread notices of Type 0 are queued in the global list.
				if(!config.IsRead && config.Type == 0){
					Global.NoticeConfigList.Add(config);
				}
			}
			LoginMediator.Instance.Destory();
			ProgressBar.Instance.Update(0.94f);
			LoadUILevel();
			
		}, null);
		
	}
	
	
	/// <summary>
	/// callBack replaces any callback still pending from an earlier load.
	/// </summary>
	public void LoadUILevel(LoadLevelCallBack callBack = null) {
		loadLevelCallBack = callBack;
		loadingLevel = SCENE_MAIN;
		ProgressBar.Instance.Show();
		UIManager.Instance.UnRegisterAllDisplay(false);
		Application.LoadLevelAsync(SCENE_LOAD);
	}

	/// <summary>
	/// Resetting battleType to Start makes the Load handler skip its cache purge. When leaving a
	/// fight, the saved volume and the main theme are restored. The cleared target means
	/// RealLoadLevel will not load a further scene.
	/// </summary>
	public void LoadStartLevel(){
		UIManager.Instance.UnRegisterAllDisplay(true);
		Instance.battleType = BattleType.Start;
		UIDataManager.Instance.ClearAccountData();
		if (loadingLevel == SCENE_FIGHT) {
			AudioTool.musicVolume = musicVolume;
			AudioTool.PlayMusic("MainScene.mp3");
		}
		loadingLevel = string.Empty;
		Application.LoadLevelAsync(SCENE_LOAD);
	}

	/// <summary>
	/// chapter and stage are kept for the Load handler, which picks the scene bundle, and the Fight
	/// handler, which picks the stage prefab.
	/// </summary>
	public void LoadFightLevel(int chapter, int stage, LoadLevelCallBack callBack = null) {
		musicVolume = AudioTool.musicVolume;
		openLastView = true;
		loadLevelCallBack = callBack;
		this.chapter = chapter;
		this.stage = stage;
		loadingLevel = SCENE_FIGHT;
		if(battleType == BattleType.Boss){
			BigBossBar.Instance.Show();
		}else{
			ProgressBar.Instance.Show();
		}
		Application.LoadLevelAsync(SCENE_LOAD);
	}

	void OnLevelWasLoaded(int level) {
		currLevel = Application.loadedLevelName;
		Log.Wsy("CurrLevel: " + currLevel); 
		switch (currLevel) {
			
			case SCENE_MAIN:
				StartCoroutine(SceneMainReady());
				break;
			
			case SCENE_LOAD:
				// Unless starting, this frees every resource except the progress-bar models and
				// both music tracks. It clears card textures other than the listed names, empties
				// the HD cache, then unloads unused assets and collects garbage.
				if(battleType != BattleType.Start){
					List<string> _removeList = new List<string>();
					_removeList.AddRange(ProgressBar.Instance.modelNames);
					_removeList.Add(Config.GetMusicPath("Fight.mp3"));
					_removeList.Add(Config.GetMusicPath("MainScene.mp3"));
					ResManager.Instance.RemoveAllRes(_removeList);
					TextureManager.Instance.card.ClearCache(ProgressBar.Instance.cardNames);
					TextureManager.Instance.cardHD.ClearCache();
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
				ProgressBar.Instance.Update(0.2f);
				if(loadingLevel == SCENE_FIGHT){
					UIManager.Instance.UnRegisterAllDisplay(true);
					resList.Clear();
					resList.Add(Config.GetMusicPath("Fight.mp3"));
					sceneRes = Config.GetScenePath(chapter);
					resList.Add(sceneRes);
					
					if(null != heroList)
					for(int i = 0, cnt = heroList.Count; i < cnt; ++i){
						resList.Add(Config.GetHeroPath(heroList[i]));
					}
                    
					//加载战斗资源
					string[] groupRes = resList.ToArray();
					string beginText = "正在努力加载场景文件...";
					ResTool.OnGroupResLoaded finishFun = new ResTool.OnGroupResLoaded(RealLoadLevel); 
					Progress b;
					if(battleType == BattleType.Boss){
						b = BigBossBar.Instance;
					}else{
						b = ProgressBar.Instance;
					}
					// When the group finishes, RealLoadLevel receives whether every item loaded.
					ResTool.GetGroupRes(groupRes, beginText, finishFun,b);
				}else{
					resList.Clear();
					resList.Add(Config.GetMusicPath("MainScene.mp3"));
                    
					ResTool.GetGroupRes(resList.ToArray(),
					                    "正在努力加载场景文件...",
					                    new ResTool.OnGroupResLoaded(RealLoadLevel),
					                    ProgressBar.Instance);
				}
				break;
			
			case SCENE_FIGHT:
				Log.Wsy("进入Fight场景");
				// The stage prefab is instantiated only if the chapter bundle is loaded and
				// contains it; otherwise the Fight scene opens without it.
				if(ResManager.Instance.ContainsRes(sceneRes)){
					AssetBundle assetBundle = ResManager.Instance.GetRes(sceneRes).assetBundle;
					if(assetBundle.Contains(Config.GetScenePrefab(stage))){
						GameObject.Instantiate(assetBundle.Load(Config.GetScenePrefab(stage)));
					}
				}
				break;
		
		
		}
	}
	#region Private Method
	
	
	private IEnumerator SceneMainReady(){
		
		// Waits 0.5 seconds after Main loads before restoring volume and closing the progress bar.
		yield return new WaitForSeconds(0.5f);
		AudioTool.musicVolume = musicVolume;

		ProgressBar.Instance.Close();
		AudioTool.PlayMusic("MainScene.mp3");
		UIManager.Instance.ShowMainUI(true);
		// Level opens the battle view, Challenge sends CLOSE_CHALLENGE, and TimeLimitDup opens the
		// dup view on its tab. Other types reopen nothing. openLastView is not cleared here.
		if(openLastView){
			switch(battleType){
				case BattleType.Level:
					Facade.Instance.SendNotification("OPEN_BATTLE");
					break;
				case BattleType.Challenge:
					Facade.Instance.SendNotification("CLOSE_CHALLENGE");
					break;
				case BattleType.TimeLimitDup:
					Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
					break;
			}
		}
		if (loadLevelCallBack != null) {
			loadLevelCallBack();
		}
	}

	private IEnumerator UnloadAssetBundle(){
		yield return new WaitForSeconds(0.5f);
		ResManager.Instance.RemoveRes(resList.ToArray());
	}

	/// <summary>
	/// An empty target does nothing. A partial load shows a message box instead of loading, and its
	/// confirm button returns to Main through BoxCallback.
	/// </summary>
	private void RealLoadLevel(bool loadAll) {
		if (string.IsNullOrEmpty(loadingLevel)) {
			return;
		}
		if (loadAll) {
			Log.Wsy("LoadLevel: " + loadingLevel);
			Application.LoadLevelAsync(loadingLevel);
		}else {
			MsgBox.Instance.Show(BoxCallback, "提示", "敌人都回家吃饭了，请稍后再来挑战", "确定");
		}
	}

	private void BoxCallback(bool result) {
		if (result) {
			LoadUILevel();
		}
	}
	#endregion
}
