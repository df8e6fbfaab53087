/*
 * Loads the home town. It clears the UI, stops the beat music, additively loads Battle and then
 * HomeTown, clears the buildings, opens the town panels, and loads the hero, the camera and the
 * NPCs. When returning from a battle it saves and reopens whichever map or popup BackType names.
 * It then either restarts the first-run guide or runs the returning-player checks: daily ads, VIP
 * rewards, trial expiry, map unlocks, a version prompt and login analytics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLoading : BasicLoading
{

	public override IEnumerator LoadResource ()
	{
		UIPanelManager.Instance.RemoveAllUI ();

		//stop music here before scense change
		if (BeatManager.IsInitialized ()) {
			
			BeatManager.GetSingleton().StartBeatMusic (false);
		}
		AsyncOperation scenseLoad = Application.LoadLevelAdditiveAsync("Battle");

		yield return scenseLoad;

		//load hometown
		yield return StartCoroutine (ScenseManager.GetSingleton ().LoadScense ("HomeTown"));
		
		//start new music
		if (ScenseManager.GetSingleton ().BackToHomeTownFlag) {

			FMODAudioPlayer.SharedInstance().PlayBackgroundMusic("event:/Music/hometown", false, 0);
		}

		

		//clear all build objects
		BuildingManager.GetSingleton ().Clear ();
		
		
		//prepare UI
		

		UIPanelManager.Instance.PreloadUI ("UIMap");
		UIPanelManager.Instance.PreloadUI ("UIPopup_advertisement");
		UIPanelManager.Instance.PreloadUI ("UIPopup_vip");
		UIPanelManager.Instance.PreloadUI ("UIShop");
		UIPanelManager.Instance.PreloadUI ("UIHeroConfirm");

		UIPanelManager.Instance.PreloadUI("UIPopup_weekhero");
		
		CameraManager.GetSingleton ().SetTownCamera ();
		UIPanelManager.Instance.OpenUI ("UITitle");
		UIPanelManager.Instance.OpenUI ("UITown");


		//load and config hero

		OperateManager.GetSingleton ().LoadHero ();

		Camera.main.transform.SetParent(CameraManager.GetSingleton().mForeCamera.mCameraA.transform);

		CameraManager.GetSingleton ().Start ();
		
		//load npc
		NPCManager.GetSingleton ().LoadNPC ();

		//process scense change
		if (ScenseManager.IsInitialized() && ScenseManager.GetSingleton ().BackToHomeTownFlag) {
			Utility.SaveData();

			switch(BattleManager.GetSingleton().BackType)
			{	
			case BACK_TYPE.TOWN:

				
				break;
			case BACK_TYPE.MAP_COTTAGE:
				
				// Reopening the map and the unlock flag apply to Common battles only.
				if(BattleManager.GetSingleton().GetBattleMode()== BattleMode.Common){
					UIUtility.OpenUIMap();
					UIMap.GetSingleton().UnlockCottageFlag=true;
				}
				
				break;
			case BACK_TYPE.MAP_COTTAGE_RESTART:
				
				UIUtility.OpenUIMap();
				UIMap.GetSingleton().StartPopupCottageWithDelay(1f,ProxyManager.cottageGameDataProxy.CottageID);
				
				break;
			case BACK_TYPE.MAP_COTTAGE_NEXT:
				
				UIUtility.OpenUIMap(); {
					// Advances to the next cottage and pops it up only when unlockcottage is zero
					// or less; otherwise only the map opens.
					if (ProxyManager.cottageGameDataProxy.unlockcottage <= 0) {
						ProxyManager.cottageGameDataProxy.NextCottage ();
						UIMap.GetSingleton ().PopupCottage (1f, ProxyManager.cottageGameDataProxy.CottageID);
					}
				}
				
				break;
			case BACK_TYPE.NEXT_COTTAGE_GUIDE:
				
				UIUtility.OpenUIMap();
				PlayerGuideManager.GetSingleton().LockEventMap();
				
				//new gift bag
				if(PlayerDataPrefs.GetSingleton().GetPlayerData().GuideNewGiftBagStep > 0 && PlayerDataPrefs.GetSingleton().GetPlayerData().GuideNewGiftBagStep == 1)
				{
					UIMap.GetSingleton().PopupChapter(0.6f,1);
				}				
				
				break;
			case BACK_TYPE.INFINITE:

	
				// The cottage id is set only if the plot popup actually opened.
				if(UIPanelManager.Instance.OpenUI("UIPlot_popup"))
				{
					UIUnlimitedPop.GetSingleton().SetCottageID(GameDefine.INFINITE_COTTAGE_ID);
				}
				
				break;

			case BACK_TYPE.EVENT_ACTIVITY:

				if(UIPanelManager.Instance.OpenUI("UIPlot_popup"))
				{
					UIUnlimitedPop.GetSingleton().SetCottageID(99993);
				}
				break;
			case BACK_TYPE.EVENT_TV_ACTIVITIES:
				
				UIPanelManager.Instance.OpenUI("UIEvent");
				
				break;
				
			}
			
		}

        // An empty task list resets the completed daily tasks and rolls fresh missions.
        if (PlayerDataPrefs.GetSingleton().GetPlayerData().tasks.Count == 0)
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().ResetCompletedDailyTask();
            ProxyManager.taskGameDataProxy.RefreshDailyMission();
        }

		//load game flow
		GUIDE_STEP step = PlayerDataPrefs.GetSingleton().GetPlayerData ().GuideFlowStep;
		// Any step before STEP_5 restarts the guide at STEP_1, so an interrupted guide replays
		// from its start.
		if (step < GUIDE_STEP.STEP_5) {
			AnalyticsManager.GetSingleton().OnEventCreateUser(DriverManager.MobileDeviceId);
			
			PlayerDataPrefs.GetSingleton().GetPlayerData().GuideFlowStep= GUIDE_STEP.STEP_1;


			GameAnalyticsManager.GetSingleton().OnGuideCottage(new object[]{"Process", "Step_Welcome"});
			
			UIPanelManager.Instance.PreloadUI ("UIWelcome_popup");
			UIPanelManager.Instance.PreloadUI ("UIText_popup");
			UIPanelManager.Instance.OpenUI ("UIGuideGameFlow");
			
			UIMap.GetSingleton().LockMaps();
			
			PlayerGuideManager instance = PlayerGuideManager.GetSingleton();
			// UIGuideGameFlow is opened above before its singleton is fetched here for the alert
			// callback.
			UIUtility.ShowWelcomeAlert(TEXT_DEFINES.ID.IDC_tutorial_flow_1, new UIWelcomeText.CallBack(UIGuideGameFlow.GetSingleton().OnClickNPCTalk));
			
			
			PlayerGuideManager.GetSingleton().SetGuideFlowState(GUIDE_STATE.Running);
			
			CameraManager.GetSingleton ().SetCameraMoveable(false);
			PlayerGuideManager.GetSingleton().LockEventAll();



			CameraManager.GetSingleton().PauseCameraMove();
		} else {

			PlayerDataPrefs.GetSingleton().GetPlayerData().GuideFlowStep = GUIDE_STEP.STEP_5;
			PlayerData data=PlayerDataPrefs.GetSingleton().GetPlayerData();
			
			data.CompleteNewGameGuide=true;
			
			// On a new day the scroll guide flag is set unless the map is open, the hero ad shows
			// and a dailybonus rewarded ad is fetched; otherwise a rotarytable ad is fetched.
			if(data.NewDay==1){
				
				//check scroll banner is show
				if(!UIPanelManager.Instance.IsUIOpened("UIMap")){
					UITown.GetSingleton().CheckScrollGuideFlag=true;
				}
				
				
				
				HeroAdManager.GetSingleton().ShowHeroAd();
				
				//enable dailybonus icon
                AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "dailybonus");

            }else{
                AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "rotarytable");
            }
			
			//check vip daily reward
			ProxyManager.playerDataProxy.CheckVIPDailyReward();
			
			if(PlayerDataPrefs.GetSingleton().GetPlayerData().TrailHero){
				
				// Remaining trial time in the units of GetCurrentLocalTime. For example, an end of
				// 1000 and a current time of 1200 give -200, which ends the trial if a trial hero
				// still exists.
				long trailTime = PlayerDataPrefs.GetSingleton().GetPlayerData().TrailHeroDuration - Utility.GetCurrentLocalTime();
				
				if (trailTime <= 0 && ProxyManager.heroGameDataProxy.GetTrailHero () != null) {
					ProxyManager.heroGameDataProxy.TrailOver ();
				}
			}
			
			ProxyManager.playerDataProxy.RequestCheckVIPMsg(false);
			
			// When true, the maps are locked, then map 1 is unlocked with a guide arrow; otherwise
			// all maps and event lockers open.
			if(PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete){
				UIMap.GetSingleton().LockMaps();
				UIMap.GetSingleton().UnLockMaps(1);
				UIMap.GetSingleton().ShowGuideArrow(0.9f);
			}else{
				UIMap.GetSingleton().UnLockMaps(true);
				EventLockerManager.GetSingleton().OpenAll();
				PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete = false;
				
				// A LatestVersion above the built VERSION_CODE prompts for an update: confirming
				// runs UpdateNewClientVersion and cancelling does nothing.
				if(ProxyManager.dataConfigDataProxy.LatestVersion > GameDefine.VERSION_CODE)
				{
					FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
					if (UIPanelManager.Instance.OpenUI ("UISecondConfirm")) {
						FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");

						UISecondConfirm.GetSingleton().Show(TEXT_DEFINES.ID.GUI_text_272,new UISecondConfirm.CallBackConfirmDelegate(UpdateNewClientVersion),CancelUpdateNewClientVersion);
					}
					
				}
				
			}
			
			ProxyManager.cottageGameDataProxy.CheckSpecialCottage();

			DriverManager.GetSingleton().RequestUnmengParamOnlineRuntime();
			
			ProxyManager.cottageGameDataProxy.UpdateCheckNewVersion();
			
			//切换为登录状态
			if( DriverManager.LoginState == false )
			{
				DriverManager.LoginState = true;
				AnalyticsManager.GetSingleton().OnEventLogin();
				Debug.Log("登录");
			}
			
			UMOnlineParams.Instance ().Init ();
			DriverManager.GetSingleton ().LoadOnlineParams ();

			Utility.ShowNonRewardAd();
		}
		
		

		
	}

    public void UpdateNewClientVersion()
    {
        Utility.OpenDownloadURL();
        Utility.Quit();
    }

    /// <summary>
    /// Cancelling leaves the game running on its current version.
    /// </summary>
    public void CancelUpdateNewClientVersion()
    {
    
    }
	
	public override void FinishLoading ()
	{
		base.FinishLoading ();
		
		
	}

}
