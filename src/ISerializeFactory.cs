/// <summary>
/// Makes the serializer the save is written and read with.
/// </summary>
public interface ISerializeFactory
{
    DataSerialize CreateSerialize();
}
