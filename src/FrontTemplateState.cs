/// <summary>
/// Load state of a FrontTemplateProxy's table.
/// </summary>
public enum FrontTemplateState
{
    NONE = 0,
    LOADING = 1,
    LOADED = 2,
    FAILED = 3,
}
