/*
 * Declares SdkManager as an empty plain class with no members.
 */
using UnityEngine;

public class SdkManager {

}
