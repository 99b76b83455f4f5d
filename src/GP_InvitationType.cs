/*
 * Names the two invitation kinds: real-time as 0 and turn-based as 1.
 */
using UnityEngine;

public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}
