/// <summary>
/// One item of a gift bag: item template id and count.
/// </summary>
public class GiftItem
{
    public int id;
    public int count;

    public GiftItem(int id, int count)
    {
        this.id = id;
        this.count = count;
    }
}
