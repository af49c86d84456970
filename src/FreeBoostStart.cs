/*
 * On each enable, shows the reward button only when the rewarded ad zone is ready, and hides it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FreeBoostStart : MonoBehaviour
{
		public GameObject rewardButton;

		void OnEnable ()
		{
				if (Advertisement.IsReady ("rewardedVideoZone")) {
						rewardButton.SetActive (true);
				} else {
						rewardButton.SetActive (false);
				}
		}
}
