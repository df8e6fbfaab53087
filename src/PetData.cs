using System;

/// <summary>
/// An owned pet in the save; its name and resource come from its PetTemplate.
/// </summary>
[Serializable]
public class PetData
{
    public int templateid;

    public PetData()
    {
    }

    public PetData(int templateid)
    {
        this.templateid = templateid;
    }
}
