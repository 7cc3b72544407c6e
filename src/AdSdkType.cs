/*
 * Lists the ad SDK choices; NONE is 0, so an unset value selects none.
 */
using UnityEngine;
using UnityEngine.Events;

public enum AdSdkType
{
	NONE,
	OPPO,
	VIVO,
	MI,
	HUAWEI,
	PANGOLIN,
	MOMOYU,
	ERSANSAN,
	MGC
}
