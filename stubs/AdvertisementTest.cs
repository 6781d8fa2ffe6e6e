// Stand-in for the ad service: a request for a video ad is only logged; no ad is shown.
using UnityEngine;

public static class AdvertisementTest
{
	public static void Showvideos() { Debug.Log("[ads] video ad requested (no ad service here)"); }
}
