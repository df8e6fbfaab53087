/// <summary>
/// Settings a text can carry (read with ExternalTextManager.GetTextSetting).
/// </summary>
public enum ExternalSetting
{
    ExternalSetting_Align = 0,
}
