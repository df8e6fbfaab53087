using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameStart : UIPanelBase
{
	public const string UIName = "UIMain";
	private static GameStart _instance;

	//Control
	public GameObject MusicPanel;
	public GameObject LannoMex;
	public GameObject CommonPanel;
	public GameObject BlackFullScreen;
	public GameObject SpLogo;
	public UISprite SpriteSpLogoCN;
	public UISprite SpriteSpLogoEN;
	public UILabel LabelAntiAddiction;
	public UILabel LabelPublishInfo;
	public BoxCollider MainCollider;
	public UIButton btnStart;
	public GameObject ObjStartGame;

	private int LanguageIndex;
	public string StrTEXT;

	//Param
	public bool ShowSplashScreen = false;
	public bool StartLogo = false;
	bool LoadingFinishFlag = false;
	public bool VideoPlayComplete = false;
	public bool LoadHomeTown = false;

	public bool MobilePlatform = true; //Default Is Mobile


	public static GameStart GetSingleton()
	{
		return _instance;
	}

	public static bool IsInitialized()
	{
		return _instance != null;
	}

	public override string GetUIName()
	{
		return UIName;
	}

	void Start()
	{
		_instance = this;
		UIEventListener.Get(ObjStartGame).onClick = OnClickStart;

		LanguageIndex = LanguageManager.GetSingleton().GetLanguageIndex();

		LabelAntiAddiction.gameObject.SetActive(false);
		LabelPublishInfo.gameObject.SetActive(false);
		SpriteSpLogoEN.gameObject.SetActive(false);
		SpriteSpLogoCN.gameObject.SetActive(false);

		if (LanguageIndex == 0) {
			SpriteSpLogoEN.gameObject.SetActive(false);
			SpriteSpLogoCN.gameObject.SetActive(true);
		} else {
			SpriteSpLogoCN.gameObject.SetActive(false);
			SpriteSpLogoEN.gameObject.SetActive(true);
		}
		BlackFullScreen.SetActive(false);
		UpdateText(Utility.GetString(TEXT_DEFINES.ID.describe_16));
		if (!MobilePlatform) {
			MusicPanel.SetActive(false);
			LannoMex.SetActive(false);
			SpLogo.SetActive(false);
		}
	}

	public bool LogoShowFinish()
	{
		return LoadHomeTown;
	}

	public void UpdateText(string text)
	{
		btnStart.btnText.text = text;
	}

	private void OnClickStart(GameObject obj)
	{
		if (!DriverManager.UpdateResourcesComplete) {
			return;
		}

		if (LoadingFinishFlag) {
			if (!MobilePlatform) {
				StartGame();
				return;
			}

			if (LannoMex.activeInHierarchy || MusicPanel.activeInHierarchy) {
				return;
			}

			StartGame();
		}
	}

	public void StartGame()
	{
		FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click", false, false, false, 120.0f);
		//销毁加载界面
		Destroy (gameObject);
		StateManager.GetSingleton ().SetNextState (GAMESTATE.GAME_STATE_TOWN);
	}

	public void CallBackNotOwnGame(object data)
	{
		Application.Quit();
	}

	public void CallBackInitAbort(object data)
	{
#if UNITY_ANDROID
		using (AndroidJavaClass jcInit = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject joInit = jcInit.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				joInit.CallStatic("InitHuawei");
			}
		}
#endif
	}

	public void LoadingFinish()
	{
		btnStart.btnText.text = Utility.GetString(TEXT_DEFINES.ID.describe_17);
		LoadingFinishFlag = true;
		LabelAntiAddiction.gameObject.SetActive(false);
		LabelPublishInfo.gameObject.SetActive(false);

		if (!MobilePlatform) {
			FMODAudioPlayer.SharedInstance().PlayBackgroundMusic("event:/Music/hometown", false, 0);
		}
	}

	void Update()
	{
		if (!ShowSplashScreen && !StartLogo && DriverManager.InitCompleted) {
			StartCoroutine(ShowLogo());
			ShowSplashScreen = true;
			StartLogo = true;
		}
	}

	public IEnumerator ShowLogo()
	{
		DriverManager.GetSingleton().StartHotUpdate();

		//非移动端环境下不显示logo
		if (!MobilePlatform) {
			LoadHomeTown = true;
			yield break;
		}

		BlackFullScreen.SetActive(false);
		MusicPanel.SetActive(true);
		LannoMex.SetActive(true);
		CommonPanel.SetActive(true);

		FMODAudioPlayer.SharedInstance().PlayOneShot("event:/SFX/UI/LannoMex VO");
		VideoPlayComplete = true;

		yield return new WaitForSeconds(3);

		LannoMex.SetActive(false);
		FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/Headphone", true, false, false, 120.0f);

		yield return new WaitForSeconds(3);

		MusicPanel.SetActive(false);
		MainCollider.enabled = true;
		LoadHomeTown = true;

		FMODAudioPlayer.SharedInstance().StopAudioEffect("event:/SFX/UI/Headphone");
		FMODAudioPlayer.SharedInstance().PlayBackgroundMusic("event:/Music/hometown", false, 0);

		if (BaseDataManager.GetSingleton().LoadDataDelay) {
			BaseDataManager.GetSingleton().LoadPlayerData();
			BaseDataManager.GetSingleton().LoadDataDelay = false;
		}
	}
}
