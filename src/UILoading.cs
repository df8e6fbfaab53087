/*
 * Fills the loading label with the localized describe_16 text on Awake.
 */
using UnityEngine;

public class UILoading : MonoBehaviour {
    public UILabel Text;
    void Awake()
    {
        Text.text = Utility.GetString(TEXT_DEFINES.ID.describe_16);
    }
	
	}
