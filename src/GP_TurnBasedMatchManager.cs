/*
 * Declares turn-based match and real-time room enums, each with explicit integer values:
 * participant results, match sort orders, turn status, match status, participant status and room
 * status.
 */
using UnityEngine;




public enum GP_TBM_ParticipantResult  {
	/// <summary>
	/// The unset marker is -1, so default(GP_TBM_ParticipantResult), being 0, reads as
	/// MATCH_RESULT_WIN.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED = -1,
	MATCH_RESULT_WIN           = 0,
	MATCH_RESULT_LOSS          = 1,
	MATCH_RESULT_TIE           = 2,
	MATCH_RESULT_NONE          = 3,
	MATCH_RESULT_DISCONNECT    = 4,
	MATCH_RESULT_DISAGREED     = 5
}


public enum GP_TBM_MatchesSortOrder  {
	SORT_ORDER_MOST_RECENT_FIRST  = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}


public enum GP_TBM_MatchTurnStatus  {
	MATCH_TURN_STATUS_INVITED    = 0,
	MATCH_TURN_STATUS_MY_TURN    = 1,
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	MATCH_TURN_STATUS_COMPLETE   = 3
}

public enum GP_TBM_MatchStatus  {
	MATCH_STATUS_AUTO_MATCHING = 0,
	MATCH_STATUS_ACTIVE      = 1,
	MATCH_STATUS_COMPLETE    = 2,
	MATCH_STATUS_EXPIRED     = 3,
	MATCH_STATUS_CANCELED    = 4
}



public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED         = 1,
	STATUS_JOINED          = 2,
	STATUS_DECLINED        = 3,
	STATUS_LEFT            = 4,
	STATUS_FINISHED        = 5,
	STATUS_UNRESPONSIVE    = 6
}

public enum GP_RTM_RoomStatus {
	/// <summary>
	/// ROOM_VARIANT_DEFAULT is -1, which sets it apart from the 0 to 3 run of room statuses.
	/// </summary>
	ROOM_VARIANT_DEFAULT   = -1,
	ROOM_STATUS_INVITING   = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE     = 3
}
