/*
 * Enum of two ad kinds: plain video and rewarded video.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public enum UNITY_ADS_TYLE 
{
	Video , 
	RewardedVideo
} 
