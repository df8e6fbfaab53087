/*
 * Holds the signed-in account's id, type and name on a scene singleton and turns them into
 * PBMessage.AccountInfo records, each tagged with the platform string from DriverManager.
 * SetAccount fills all three fields at once. GetMyAccountInfo reads them back and yields null
 * until an id and a type other than Non are set.
 */
using UnityEngine;

public class AccountManager:SingletonMonoBehaviour<AccountManager>
{
    private string mAccountId;
    private string userName;
	/// <summary>
	/// Starts as Facebook, so the Non check in GetMyAccountInfo only trips once a caller sets Non
	/// explicitly.
	/// </summary>
	private GameAccountType mGameAccountType = GameAccountType.Facebook;
	
	
	public string MAccountId
	{
		get
		{
			return mAccountId;
		}
		set
		{
			mAccountId = value;
		} 
	}

    public GameAccountType MGameAccountType
    {
		get
		{
			return mGameAccountType;
		}
		set
		{
			mGameAccountType = value;
		} 
	}

    public string UserName
    {
        get
        {
            return userName;
        }
        set
        {
            userName = value;
        }
    }

    public void SetAccount(string _account, GameAccountType _type, string _name)
    {
		MAccountId = _account;
		MGameAccountType = _type;
        UserName = _name;
        Debug.LogError("Facebook login success!!!!!!");
        Debug.LogError("DEV::__AccountManager____" + MAccountId + "____" + UserName + "____" + MGameAccountType);
    }

    public PBMessage.AccountInfo GetMyAccountInfo()
    {
        // A null or empty id, or type Non, counts as no usable account, so callers get null rather
        // than a half-filled record.
        if (string.IsNullOrEmpty(MAccountId) || MGameAccountType == GameAccountType.Non)
        {
            return null;
        }
        return InitAccountInfo(MAccountId);
    }

    /// <summary>
    /// Takes the type from the stored field; the two-argument overload below builds a record for
    /// any type the caller passes.
    /// </summary>
    public PBMessage.AccountInfo InitAccountInfo(string _account)
    {
        return new PBMessage.AccountInfo
            {
                account = _account,
                accountType = (int)MGameAccountType,
                platform = DriverManager.GetSingleton().GetPlatform()
            };
    }

    public PBMessage.AccountInfo InitAccountInfo(string _account, GameAccountType _gameAccountType)
    {
        return new PBMessage.AccountInfo
        {
            account = _account,
            accountType = (int)_gameAccountType,
            platform = DriverManager.GetSingleton().GetPlatform()
        };
    }
}
