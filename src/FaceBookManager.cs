using UnityEngine;
using System;
using PBMessage;
using UnityEngine.UI;

/// <summary>
/// These shapes are filled by Unity JSON parsing, so field names must match the reply's keys
/// exactly, such as social_sentence and total_count.
/// </summary>
[Serializable]
public class LikeJsonData : System.Object
{
    public LikeData engagement;

    public string id;
}
[Serializable]
public class LikeData : System.Object
{
    public int count;

    public string social_sentence;
}
[Serializable]
public class FriendJsonData : System.Object
{
    public FBFriend friends;

    public string id;

}
[Serializable]
public class FBFriend
{
    /// <summary>
    /// Friend entries arrive here only as plain strings. FriendListJsonData uses FriendData for id
    /// and name pairs.
    /// </summary>
    public string[] data;
    public Summary summary;
}
[Serializable]
public class Summary
{
    public int total_count;
}

[Serializable]
public class FriendListJsonData : System.Object
{
    public string name;

    public string id;

    public Friends friends;

}
[Serializable]
public class Friends
{
    public FriendData[] data;
}
[Serializable]
public class FriendData
{
    public string id;
    public string name;
}

public class FaceBookManager : SingletonMonoBehaviour<FaceBookManager>
{
}
