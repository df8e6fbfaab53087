/*
 * Loads a battle. It clears the UI, additively loads the Battle scene and creates the battle
 * script, and in Common mode it also stops the music and loads the current cottage. It then resets
 * the revive and game-over flags, preloads and opens the battle panels, loads the hero and starts
 * the battle. A frame later it plays the start animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightingLoading : BasicLoading
{

	// Use this for initialization
	void Start ()
	{
	
	}

	public override IEnumerator LoadResource ()
	{

		UIPanelManager.Instance.RemoveAllUI ();
        // The coroutine resumes only once this async load completes, so the scene is present
        // before CreateBattleScript runs.
        AsyncOperation scenseLoad = Application.LoadLevelAdditiveAsync("Battle");

        yield return scenseLoad;

		//prepare battle
		BattleManager.GetSingleton().CreateBattleScript();


		//cottage battle
		switch(BattleManager.GetSingleton().GetBattleMode())
		{
		case BattleMode.Common:

			//stop backgourndmusic
			FMODAudioPlayer.SharedInstance().StopBackgroundMusic();
			
			//load cottage
			yield return StartCoroutine(BattleManager.GetSingleton().LoadBattleCottage(ProxyManager.cottageGameDataProxy.CottageID));
			
			break;
			
		case BattleMode.UnLimited:

			break;
			
		case BattleMode.Activity:

			break;
		}
		
		// Reset on every entry so flags from an earlier battle do not carry into this one.
		BattleManager.GetSingleton().ReviveHero = false;
		EventAnalyzer.GameOver = false;


		//prepare UI
		DriverManager.GetSingleton().RequestUnmengParamOnlineRuntime();

		DriverManager.RateUsCancel = false;
		DriverManager.BindFbCancel = false;
		UIPanelManager.Instance.PreloadUI("UIPopup_weekhero");

        // Requests an interstitial ahead of time; on platforms other than Android and the Windows
        // editor the call does nothing.
        AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Interstitial);

        UIPanelManager.Instance.PreloadUI("UIHeroConfirm");

		UIPanelManager.Instance.OpenUI("UIBattleControl");
		OperateManager.GetSingleton ().LoadHero ();
		
		PopCenter.GetSingleton().SetGround();

		switch (BattleManager.GetSingleton ().GetBattleMode ()) {
		case BattleMode.Common:
			break;
		case BattleMode.UnLimited:
			break;
		case BattleMode.Activity:
			break;
		}

		ProxyManager.bagDataProxy.ClearCottageItem ();
		ProxyManager.bagDataProxy.ProcessDelayUse ();

		BattleManager.GetSingleton ().InfiniteCottageEnd = false;
		
		OperateManager.GetSingleton().UpdateHeroPosition(BattleManager.GetSingleton().CottageBattleState);
		
		
		if(BattleManager.GetSingleton().CottageBattleState==BattleState.TD)
		{
			TDActorManager.GetSingleton().LoadTDCottageActor();
		}
		CameraManager.GetSingleton ().PauseCameraMove ();

		UIPanelManager.Instance.OpenUI ("UIBattle");

		UIPanelManager.Instance.PreloadUI ("UIShareInfo");
		UIPanelManager.Instance.PreloadUI ("UICaptureMask");
		BattleController.GetSingleton ().SetEventListener (true);
		UIBattleMain.GetSingleton ().SetMask (ScenseManager.GetSingleton ().mMask);

		//begin battle
		BattleManager.GetSingleton ().StartBattle ();

        yield return 1;

		UIBattleMain.GetSingleton ().ShowBattleStartAnim ();



	}

	public override void FinishLoading ()
	{
		base.FinishLoading ();

		
	}

}
