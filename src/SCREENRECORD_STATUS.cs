/*
 * Enumerates screen-recording states, numbered zero through four in declared order.
 */
using Facebook.Unity;

using UnityEngine;

public enum SCREENRECORD_STATUS
{
	/// <summary>
	/// Zero, so an unassigned field defaults to this state.
	/// </summary>
	SCREENRECORD_STATE_NONE = 0,
	SCREENRECORD_STATE_NORMAL,
	SCREENRECORD_STATE_RECORD_NOT_SUPPORT,
	SCREENRECORD_STATE_DEVICE_NOT_SUPPORT,
	SCREENRECORD_STATE_DEVICE_LOW_END
}
