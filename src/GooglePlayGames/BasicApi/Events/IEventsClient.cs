using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Values start at 1, so default(EventVisibility), which is 0, is neither Hidden nor Revealed.
	/// </summary>
	public enum EventVisibility
	{
		Hidden = 1,
		Revealed = 2
	}


	/// <summary>
	/// Interface exposed by the Events subsystem of Play Games.
	/// </summary>
	public interface IEventsClient
	{
		/// <summary>
		/// Loads the list of events from the server. Upon completion,
		/// <param name="callback">callback</param> will be called with the
		/// list of events.
		/// </summary>
		/// <param name="source">Indicates whether to look in cache first.</param>
		/// <param name="callback">Method to call when complete.</param>
		void FetchAllEvents(DataSource source,
		                    Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Loads a single event from the server. Upon completion,
		/// <param name="callback">callback</param> will be called with the
		/// event.
		/// </summary>
		/// <param name="source">Indicates whether to look in cache first.</param>
		/// <param name="eventId">Which event to load.</param>
		/// <param name="callback">Method to call when complete.</param>
		void FetchEvent(DataSource source, string eventId,
		                Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments an event.
		/// NOTE: incremental events cannot be incremented by the game, they
		/// must be incremented  within Unity.
		/// </summary>
		/// <param name="eventId">Event id.</param>
		/// <param name="stepsToIncrement">Steps to increment.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
