using UNetPkg;

/// <summary>
/// A running buff: its kind, the time left and the multiplier it applies (1.5 is +50%).
/// </summary>
public class BuffInfor
{
    public int mBuffId;
    public Buffer_Type mBuffType;
    public float mBuffTime;
    public float mBuffValue;

    public BuffInfor(BuffTemplate template, float effect)
    {
        Reset(template, effect);
    }

    /// <summary>
    /// effect, when not 0, is a percent given by a talent (150 is a 1.5 multiplier) and replaces
    /// the template's Effect. A missing template gives a buff that ends at once.
    /// </summary>
    public void Reset(BuffTemplate template, float effect)
    {
        if (template == null)
        {
            mBuffId = -1;
            mBuffTime = 0;
            mBuffValue = 1;
            return;
        }
        mBuffId = template.Id;
        mBuffType = (Buffer_Type)template.Type;
        mBuffTime = template.Duration;
        mBuffValue = effect != 0 ? effect / 100f : template.Effect;
    }
}
