/*
 * Result codes for an Instagram post, where 0 means the post went through.
 */
using UnityEngine;

public enum InstagramPostResult : int
{
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4
}
