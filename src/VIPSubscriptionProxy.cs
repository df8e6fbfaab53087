/*
 * Holds VIP subscription template rows and returns the first one whose ID equals the argument, or
 * null when none does.
 */
using UnityEngine;
using UNetPkg;
/// <summary>
/// VIP会员
/// </summary>
public class VIPSubscriptionProxy : FrontTemplateProxy<VIPSubscriptionTemplate>
{

    public VIPSubscriptionProxy()
        : base("VIPSubscriptionTemplate")
    {
    }

    public VIPSubscriptionTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].ID == id)
            {
                return mData[i];
            }
        }
        return null;
    }
}
