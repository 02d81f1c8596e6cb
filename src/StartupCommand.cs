/*
 * Runs once at startup. Execute registers the UI mediators and removes its own mapping, so a
 * second startup notification reaches no command. It then either runs the version update or goes
 * straight to OnFinishUpdate. OnFinishUpdate preloads the main music, a button sound and two text
 * resources, and PreResLoaded starts the main theme whatever the load result.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class StartupCommand : SimpleCommand{
	public const string CMD_NAME = "StartupCommand";
	List<string> preResList;
    
    #region override
	public override void Execute(INotification notification) {
		Register();
		Facade.RemoveCommand(CMD_NAME);
		// The body must be a boxed bool; null or any other type makes the unboxing throw.
		bool autoUpdate = (bool)notification.Body;
        
		// Updates run only on a local-area connection, so mobile data or no network skips them.
		if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork) {
			autoUpdate = false;
		}
		if (autoUpdate) {
			// Clears Unity's cache of downloaded bundles before the version check.
			UnityEngine.Caching.CleanCache();
			// OnFinishUpdate is the completion callback for the update flow.
			VersionControl.VersionManager.Instance.Init(ResLoadingProgress.Instance, OnFinishUpdate);
			VersionControl.VersionManager.Instance.InitPathToStart(ResManager.Instance.dataPath,
			                                                       ResManager.Instance.netDataPath,
			                                                       "正在检测资源更新... ");
		}
		else {
			OnFinishUpdate(false);
		}
	}
	#endregion
	void OnFinishUpdate(bool result) {
		Log.Wsy("FinishUpdate:" + result);
		
		// 预加载音效
		InitPreResList();
		if (preResList.Count > 0) {
			ResTool.GetGroupRes(preResList.ToArray(), "",  PreResLoaded);
		}else {
			PreResLoaded(true);
		}
	}

	void InitPreResList() {
		preResList = new List<string>();
	
		// 背景音乐
		preResList.Add(Config.GetMusicPath("MainScene.mp3"));
		// 音效
		preResList.Add(Config.GetSoundPath("Ui_button.mp3"));
		preResList.Add("Res/Xml/ServerList.xml");
		preResList.Add("Res/Xml/ChatFilter.txt");
	}

	/// <summary>
	/// The load result is ignored; music starts either way.
	/// </summary>
	void PreResLoaded(bool laodAll) {
		AudioTool.PlayMusic("MainScene.mp3");
	}

	void Register() {
		RegisterMediators();
		RegisterCommand();
	}

	void RegisterMediators() {
		Facade.RegisterMediator(LoginMediator.Instance);
		Facade.RegisterMediator(MainUIMediator.Instance);
		Facade.RegisterMediator(MainMenuMediator.Instance);
		Facade.RegisterMediator(SystemMediator.Instance);
		Facade.RegisterMediator(StoreMediator.Instance);
		Facade.RegisterMediator(BattleMediator.Instance);
		Facade.RegisterMediator(BagSelectMediator.Instance);
		Facade.RegisterMediator(PopBoxMediator.Instance);
	
		Facade.RegisterMediator(CardDetailMediator.Instance);
		Facade.RegisterMediator(CharactarMediator.Instance);//英雄
		Facade.RegisterMediator(EmbattleMediator.Instance);
		Facade.RegisterMediator(ForgeMediator.Instance);
		Facade.RegisterMediator(BossMediator.Instance);
		Facade.RegisterMediator(ValentMediator.Instance);
		Facade.RegisterMediator(NewShopMediator.Instance);
		Facade.RegisterMediator(GuildMediator.Instance);
		Facade.RegisterMediator(GuildDetailMediator.Instance);
		Facade.RegisterMediator(GuildIconSettingMediator.Instance);
		Facade.RegisterMediator(LoginAwardMediator.Instance);
		Facade.RegisterMediator(DebrisSelectMediator.Instance);
		Facade.RegisterMediator(DupMediator.Instance);
		Facade.RegisterMediator(MapMessageMediator.Instance);
		Facade.RegisterMediator(AidSelectMediator.Instance);
		Facade.RegisterMediator(TaskMediator.Instance);
		Facade.RegisterMediator(ActivityMediator.Instance);
		Facade.RegisterMediator(ChallengeMediator.Instance);
		Facade.RegisterMediator(NoticeMediator.Instance);
		Facade.RegisterMediator(FriendMediator.Instance);
		Facade.RegisterMediator(MailMediator.Instance);
		Facade.RegisterMediator(AtlasMediator.Instance);
		Facade.RegisterMediator(VipMediator.Instance);
		Facade.RegisterMediator(NationalWarMediator.Instance);
		Facade.RegisterMediator(ChatMediator.Instance);
	}
	void RegisterCommand() {
	}
}
