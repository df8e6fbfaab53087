using UnityEngine;

/// <summary>
/// The settlement's roulette button: it opens the free-coin wheel while a roulette ad can be
/// watched, and shows the countdown while the cooldown runs.
/// </summary>
public class RouletteController : MonoBehaviour
{
    public UIButton ButtonRoulette;
    public UILabel LabelCountDown;

    public ROULETTE_STATE State = ROULETTE_STATE.NO_AD_TIME_UP;

    void Start()
    {
        EventDelegate.Add(ButtonRoulette.onClick, OnClickRoulette);
    }

    public void SetState(ROULETTE_STATE state)
    {
        State = state;
        ButtonRoulette.isEnabled = (state == ROULETTE_STATE.AD_UPDATE);
        LabelCountDown.gameObject.SetActive(state == ROULETTE_STATE.NO_AD);
    }

    void OnClickRoulette()
    {
        if (State != ROULETTE_STATE.AD_UPDATE)
        {
            return;
        }
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        UIPanelManager.Instance.OpenUI(UIFreeCoin.UIName);
    }
}
