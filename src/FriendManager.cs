/*
 * Declares a singleton component that adds no members of its own.
 */
using UnityEngine;
using PBMessage;

public class FriendManager : SingletonMonoBehaviour<FriendManager>{
}
