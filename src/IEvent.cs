/*
 * Declares the parameterless GameDelegate used by the listener events, and IAction, which exposes
 * an EventInfo.
 */
using UnityEngine;

public delegate void GameDelegate();

public interface IAction {

	EventInfo Action { get; }
}
