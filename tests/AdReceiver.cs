using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback object for AdManager: records the states it is sent.</summary>
public class AdReceiver : MonoBehaviour
{
	public readonly List<AdManager.RAD_MovieStatus> states = new List<AdManager.RAD_MovieStatus>();

	void MovieRewardCallback(AdManager.RAD_MovieStatus state) => states.Add(state);

	void IntersitialAdCallback(AdManager.RAD_MovieStatus state) => states.Add(state);
}
