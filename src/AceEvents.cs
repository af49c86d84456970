/*
 * Holds six static EventHandler fields for other code to assign and raise; nothing here raises
 * them.
 */
using System;
public class AceEvents
{
	public static EventHandler showVideo;
	public static EventHandler showAds;
	public static EventHandler CheckIfVideoAvailable;
	public static EventHandler silentScoreUpload;
	public static EventHandler AceActionCall;
	public static EventHandler showRewardedCoinPanel;
}
