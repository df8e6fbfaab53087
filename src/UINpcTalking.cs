/*
 * NPC dialog overlay for guidance. `ShowScreen` or `SetText` puts text in the label and shows
 * `ArrowHint` one second later. A tap on the dialog panel advances only once that hint is visible,
 * by playing a click and invoking the callback set with `SetCallBack`. `ShowTeachPanel` switches
 * the finger pointers after a delay. `Close` hides the hint, so the next text must wait again.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UNetPkg;

public class UINpcTalking : UIPanelBase
{
    public const string UIName = "UINpcTalking";

    public GameObject blue;
    public GameObject red;
    public GameObject finger;
    public GameObject fingerLeft;

    public UILabel content;

    static UINpcTalking _instance;

    public GameObject over;
    public GameObject leftScreen;
    public GameObject rightScreen;
    public GameObject TeachPanel;
    public GameObject DialogPanel;
    public UITweener TweenerLeft;
    public UITweener TweenerRight;
    public GameObject ArrowHint;


    public delegate void NPCTalkDelegate();

    /// <summary>
    /// Holds a single callback; `SetCallBack` replaces it rather than adding to it.
    /// </summary>
    public NPCTalkDelegate CallbackTalk;

    public bool Disable = true;

    public override string GetUIName()
    {
        return UIName;
    }

    public static UINpcTalking GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public void SetCallBack(NPCTalkDelegate del)
    {
        CallbackTalk = del;
    }

    void Awake()
    {

        _instance = this;
        // Handlers are added with +=, so each is attached once per Awake; both fingers start
        // hidden.
        UIEventListener.Get(over).onClick += OnClickOver;
        UIEventListener.Get(DialogPanel).onClick += OnClickDialog;
        finger.SetActive(false);
        fingerLeft.SetActive(false);
    }

    void OnDestroy()
    {

        _instance = null;
    }

	void Start ()
    {
	
	}

    public void ShowScreen(string text, bool show, bool left)
    {
        // Hides the blue and red objects and the teach panel before showing the text;
        // `MarkAsChanged` makes the label rebuild.
        blue.SetActive(false);
        red.SetActive(false);
        TeachPanel.SetActive(false);

        content.text = text;
        content.MarkAsChanged();
        // Each call starts a new one-second coroutine, and coroutines still pending from earlier
        // calls will also show the hint.
        StartCoroutine(ShowArrowHint());
    }

    public void SetText(string text)
    {
        content.text = text;
        StartCoroutine(ShowArrowHint());
    }

    public IEnumerator ShowArrowHint()
    {
        yield return new WaitForSeconds(1.0f);
        ArrowHint.SetActive(true);
    }

    public void CloseArrowHint()
    {
        ArrowHint.SetActive(false);
    }




    /// <summary>
    /// Must be started with `StartCoroutine`. `CLICK_ARROW` only hides the teach panel, leaving the
    /// fingers unchanged, while `NONE` hides every guide element including the hint.
    /// </summary>
    public IEnumerator ShowTeachPanel(float duration, DIALOG_TYPE type)
    {
        yield return new WaitForSeconds(duration);

        switch (type)
        {
            case DIALOG_TYPE.LEFT_ARROW:
                finger.SetActive(false);
                fingerLeft.SetActive(true);
                break;
            case DIALOG_TYPE.RIGHT_ARROW:
                finger.SetActive(true);
                fingerLeft.SetActive(false);
                break;
            case DIALOG_TYPE.CLICK_ARROW:
                TeachPanel.SetActive(false);
                break;
            case DIALOG_TYPE.NONE:
                blue.SetActive(false);
                red.SetActive(false);
                TeachPanel.SetActive(false);
                finger.SetActive(false);
                fingerLeft.SetActive(false);
                ArrowHint.SetActive(false);
                break;
        }
    }

    void OnClickOver(GameObject o)
    {

    }

    public override void Close()
    {
        base.Close();
        // Hiding the hint means taps are ignored until the next text's delay has passed.
        ArrowHint.SetActive(false);
    }

    public void OnCallBackTalk()
    {
        // Taps are ignored while the panel is inactive or before the hint appears, so text cannot
        // be skipped within its first second; `OnClickDialog` applies the same rule.
        if (this.isActiveAndEnabled==false || ArrowHint.activeInHierarchy==false)
            return;
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        if (CallbackTalk != null)
            CallbackTalk();
    }

    void OnClickDialog(GameObject o)
    {
        if (this.isActiveAndEnabled == false || ArrowHint.activeInHierarchy == false)
            return;
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        if (CallbackTalk != null)
            CallbackTalk();
    }
}
