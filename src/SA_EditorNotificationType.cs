/*
 * Kinds of editor notification: message, achievement, leaderboards and error.
 */
using UnityEngine;

public enum SA_EditorNotificationType : int
{
	Message = 0,
	Achievement = 1,
	Leaderboards = 2,
	Error = 3
}
