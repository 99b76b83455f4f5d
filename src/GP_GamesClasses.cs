/*
 * Declares two integer-backed status enums whose members all carry explicit values, so a raw int
 * received from elsewhere casts straight to the matching member.
 */
using UnityEngine;

public enum GP_GamesActivityResultCodes {
	/// <summary>
	/// RESULT_OK is -1, so default(GP_GamesActivityResultCodes), which is 0, reads as
	/// RESULT_CANCELED.
	/// </summary>
	RESULT_OK                   = -1,
	RESULT_CANCELED             =  0,
	RESULT_FIRST_USER           =  1,
	
	RESULT_RECONNECT_REQUIRED   = 10001,
	RESULT_SIGN_IN_FAILED       = 10002,
	RESULT_LICENSE_FAILED       = 10003,
	RESULT_APP_MISCONFIGURED    = 10004,
	RESULT_LEFT_ROOM            = 10005,
	RESULT_NETWORK_FAILURE      = 10006,
	RESULT_SEND_REQUEST_FAILED  = 10007,
	RESULT_INVALID_ROOM         = 10008
}

public enum GP_PlayServicesStatus {
	SUCCESS                        =  0,
	SERVICE_MISSING                =  1,
	SERVICE_UPDATING               = 18,
	SERVICE_VERSION_UPDATE_REQUIRED=  2,
	SERVICE_DISABLED               =  3,
	SERVICE_INVALID                =  9
}
