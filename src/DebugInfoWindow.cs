/*
 * Draws a draggable on-screen debug window with a frames-per-second readout and buttons that
 * change game state directly, such as difficulty, purchases, gold, ad test mode and endless-mode
 * settings. Awake stores the instance and decides whether the overlay is shown. Update counts
 * frames. OnGUI draws the window only while an instance exists and DebugOverlay is true. On iPhone
 * and Android the overlay is always forced off.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// Debug调试
/// </summary>
public class DebugInfoWindow : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null until one instance has woken; if several instances exist,
	/// the last to wake wins.
	/// </summary>
	public static DebugInfoWindow Instance;

	private int RectPositionX = 10;
	private int RectPositionY = 10;
	private int RectWidth = 700;
	private int RectHeight = 300;
	private Rect windowRect;

	[HideInInspector]
	public int DebugInt = 0;
	[HideInInspector]
	public float DebugFloat = 0;
	[HideInInspector]
	public string DebugString;
    private StringBuilder debug = new StringBuilder();
	public bool DebugOverlay = false;

	[Range(0.1f,1.0f)]
	public float TestFloat;
	[Range(0,10)]
	public int TestInt = 0;
	public string TestParam;
    public GameObject reporter;

    //////////////////////////////////////////Debug//////////////////////////////////////////

    private int count = 0;         //计时器  

    /// <summary>
    /// Seconds accumulated since the fps value was last updated.
    /// </summary>
    private float timedetal = 0.0f;//计时器  

    private int framesThisSecond = 0;  
    private int fps = 0; 
    public static bool MoneyInBank = false;

	private string levelId = "com.lannomex.runmusic.yx.sienawoo";
    private bool test = false;
    private int testNum = 0;

    public int TestA;

    private long testTime;

	private string[] toolBarStr = new string[]{"Easy","Hard"};
	private int toolBarId = 0;
    public static bool ShowMoneyTips = true;

    private static int index = 0;

    public Reminder reminder;
    public int adCount ;

    byte[] data ;

	[AddComponentMenu("TestMenu/TestComponet")]
	public void TestComponment ()
	{
		
		
	}

	void Awake()
	{
		Instance = this;

		// GUI.Window returns the moved rectangle, and OnGUI stores it back here, so a dragged
		// window keeps its new position.
		windowRect = new Rect(RectPositionX, RectPositionY, RectWidth, RectHeight);

        // On mobile players the inspector value is overridden, so the overlay and reporter are
        // always off there.
        if (Application.platform == RuntimePlatform.IPhonePlayer
            | Application.platform == RuntimePlatform.Android)
        {
            this.DebugOverlay = false;
        }
	
        if(!DebugOverlay)
        {
            // reporter must be assigned whenever the overlay ends up off, because SetActive on an
            // unassigned reference throws.
            this.reporter.SetActive(false);
        }
      
	}

	void Update()
    {  
        timedetal += Time.deltaTime;  
        ++framesThisSecond; 

        // Once at least a second has passed, the frame count becomes fps and both counters
        // restart; for example, 58 frames over 1.02 s gives fps 58, and the extra 0.02 s is
        // dropped rather than carried over.
        if (timedetal >= 1.0f)
        {  
            fps = framesThisSecond;  
            framesThisSecond = 0;  
            timedetal = 0.0f;  
        } 
	}



	public static DebugInfoWindow GetInstance()
	{
		return Instance;
	}

	void OnGUI()
	{
        
		if (null != Instance && DebugOverlay) {
			// Window id 0; Unity calls DrawDebugOverlay to fill the window's contents.
			windowRect = GUI.Window(0, windowRect, DrawDebugOverlay, "Debug");
		}
	}

    public int GroupId = 0;

    public int HardLevel = 0;

    public string infiniteStr = "NO";
    public string GroupIdStr = "0";
    public string HardLevelStr = "0";

    public int PreviousGroupId = -1;
    public int previousHardLevel = -1;
    public int StartOffsetX = 200;
    public int StartOffsetY = 100;


	void DrawDebugOverlay(int windowID)
	{

		GUI.Label(new Rect(RectPositionX,RectPositionY, RectWidth, RectHeight), "DebugInt:" + fps);
		GUI.Label(new Rect(RectPositionX,RectPositionY + 16, RectWidth, RectHeight), "DebugFloat:" + DebugFloat);
		GUI.Label(new Rect(RectPositionX,RectPositionY + 32, RectWidth, RectHeight), "DebugString:" + DebugString);
		GUI.Label(new Rect(RectPositionX,RectPositionY + 48, 200, RectHeight),"IP:"+HttpNetManager.URL);
		this.levelId = GUI.TextField(new Rect(RectPositionX,RectPositionY + 48,200,24),this.levelId, 100 );
		GUI.Label(new Rect(RectPositionX,RectPositionY + 75, RectWidth, RectHeight),((BattleManager.DifficultyMode==DIFFICULTY_MODE.EASY)?"Easy":"Hard")+DebugString);
		// Toggles difficulty: EASY becomes HARD, and any other mode becomes EASY.
		if(GUI.Button(new Rect(RectPositionX+200, RectPositionY + 75, 40,24), "OK"))
		{
            if (BattleManager.DifficultyMode == DIFFICULTY_MODE.EASY)
            {
                BattleManager.DifficultyMode = DIFFICULTY_MODE.HARD;
            }
            else
            {
                BattleManager.DifficultyMode = DIFFICULTY_MODE.EASY;
            }

        }
		// Buys the consumable whose id is currently typed into the levelId text field.
		if(GUI.Button(new Rect(RectPositionX + 200, RectPositionY + 48, 40,24), "OK"))
        {
            IAPManager.Instance.BuyConsumable(levelId);
        }
        if(GUI.Button(new Rect(RectPositionX + 300, RectPositionY + 48, 80,24), "上帝之手:"))
        {
            if(!BattleController.GetSingleton().HandOfGod)
            {
                BattleController.GetSingleton().HandOfGod = true;
            }
            else
            {
                BattleController.GetSingleton().HandOfGod = false;
            }
           
        }

		// The button label shows BattleManager.PlayCottageTimes. A click resets the debug fields,
		// then sets DebugString to "hello", shows the SDK test view, flips
		// AdNetworksManager.AdTest and adds -10 revive items.
		if(GUI.Button(new Rect(0, RectHeight-24, RectWidth, 24), "Clear:"+BattleManager.PlayCottageTimes))
		{
			DebugInt = 0;
			DebugFloat = 0;
			DebugString = string.Empty;
            testNum = 0;

            Debug.Log("A");

            this.DebugString = "hello";

            Together.TGSDK.ShowTestView("YOUR_TGSDK_SCENE_ID");


            if(!AdNetworksManager.AdTest)
            {
                AdNetworksManager.AdTest = true;
            }
            else
            {
                AdNetworksManager.AdTest = false;
            }

            PlayerDataPrefs.GetSingleton().GetPlayerData().AddItem(ITEM_TYPE.REVIVE,-10);
		}

        // Records a custom analytics event, refreshes the cottage record with 1000000, runs the
        // battle-task check and ends the current battle.
        if(GUI.Button(new Rect(0,RectHeight-48 - 100,120, 120), "Pass1"))
        {
            GameAnalyticsManager.GetSingleton().OnCustomEvent("test01:result:Perfect");
            ProxyManager.cottageGameDataProxy.RefreshCottageRecord(1000000);
            ProxyManager.taskGameDataProxy.DebugCheckBattleTask();
            BattleManager.GetSingleton().EndBattle();
     

        }

        // Reloads online parameters, opens the ad test view for the shop scene and changes gold by
        // -10000000.
        if (GUI.Button(new Rect(200, RectHeight - 48 - 100, 120, 120), "Money:"))
        {
            DriverManager.GetSingleton().LoadOnlineParams();
            Together.TGSDK.ShowTestView(YomobManager.GetSingleton().SceneIdByType(WAY_OF_WATCH.Shop));
            ProxyManager.playerDataProxy.GoldChange(-10000000, string.Empty);
        }

        if (GUI.Button(new Rect(320, RectHeight - 48 - 100, 80, 80), "clear1"))
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().DebugCountNeed();
            ProxyManager.shopGameDataProxy.CompleteTranslation("com.lannomex.runmusic.yx.jeyous");
        }

        // Endless-mode controls appear only after BeatManager is initialized, because they read
        // and write its singleton.
        if (BeatManager.IsInitialized())
        {
            // The stored level and group id are zero-based, so both are shown plus one.
            GUI.Label(new Rect(180, 10, 80, 24), "Hard:" + (BeatManager.GetSingleton().InfiniteLevel + 1)
                + ",ID:" + (BeatManager.GetSingleton().DebugIfniniteGroupId + 1));

            if (GUI.Button(new Rect(300, 10, 60, 24), this.infiniteStr))
			{
                // infiniteStr serves as both the button caption and the toggle state that is
                // mirrored into DebugInfinite.
                if (this.infiniteStr == "NO")
				{
					this.infiniteStr = "YES";
					BeatManager.GetSingleton().DebugInfinite = true;
				}
				else
				{
                    this.infiniteStr = "NO";
					BeatManager.GetSingleton().DebugInfinite = false;
				}
			}

			GroupIdStr = GUI.TextField(new Rect(240, 34, 60,24),GroupIdStr, 15 );
            HardLevelStr = GUI.TextField(new Rect(180, 34, 60, 24), HardLevelStr, 15);
			int groupId, hardLevel;
			// Parsing runs only on a click, and both fields must parse or nothing is set; typing
			// group "3" and level "2" stores 2 and 1, converting back to zero-based values.
			if(GUI.Button(new Rect(300, 34, 60,24), "Set") && int.TryParse(GroupIdStr, out groupId) && int.TryParse(HardLevelStr, out hardLevel))
			{
				BeatManager.GetSingleton().DebugIfniniteGroupId = groupId - 1;
				BeatManager.GetSingleton().InfiniteLevel = hardLevel - 1;
            }

            if(GUI.Button(new Rect(300,58,80,24),"CheckMonster"))
            {
                // Calls DebugCheckMonster on every beat of every endless group in the first
                // section of the current level.
                SectionBeat sectionBeat = BeatManager.GetSingleton().CurrentLevelBeat.GetItem(0);
                int n = sectionBeat.InfiniteGroupBeatsList.Count;
                for(int i=0;i<n;i++)
                {
                    int m = sectionBeat.InfiniteGroupBeatsList[i].Count;
                    for(int j=0;j<m;j++)
                    {
                        sectionBeat.InfiniteGroupBeatsList[i][j].DebugCheckMonster();
                    }
                }

                UnityEngine.Debug.Log("[--------------Nice!!!-------------]");
 
            }
        }

		// Called last so the controls above receive their mouse events before the whole window
		// becomes a drag area.
		GUI.DragWindow();
	}
    /// <summary>
    /// Loops because Stream.Read may return fewer bytes than asked; for a length of 10 it might
    /// read 4 and then 6. If the stream ends early, the remaining bytes stay zero and the caller
    /// cannot tell.
    /// </summary>
    public byte[] readDD(Stream stream, int length)
    {
        int len ;
        byte[] data = new byte[length];
        int read = 0;
        while (read < length && (len = stream.Read(data, read, length - read)) > 0)
        {
            read += len;
        }
        return data;
    }
    /// <summary>
    /// Coroutine: waits for the download to finish, then logs either the error or the length of the
    /// received bytes.
    /// </summary>
    public IEnumerator DownloadFile(string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
            }
            else
            {
                byte[] data = www.bytes;
                Debug.Log("#filename length:" + data.Length);
            }
        }
    }

    public IEnumerator HahaTest()
    {
        yield return new WaitForSeconds(0.0f);
        UnityEngine.Debug.Log("haha:2");
        UnityEngine.Debug.Log("haha:3");
    }

}
