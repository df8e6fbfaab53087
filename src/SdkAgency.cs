/*
 * Declares an empty SdkAgency class with no fields or methods.
 */
using UnityEngine;
using Bugsnag.MiniJSON;

public class SdkAgency  {

}
