/// <summary>
/// Who opened UICapture. UICapture closes itself only for a type other than 0.
/// </summary>
public enum CAPTURE_TYPE
{
    None = 0,
    Settlement = 1,
}
