/// <summary>
/// Parameterless callback handed to dialogs (UIHeroConfirm).
/// </summary>
public delegate void CallBack();
