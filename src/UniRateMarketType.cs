/*
 * App stores this enum distinguishes: Google Play and the Amazon Appstore.
 */
using UnityEngine;

public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore
}
