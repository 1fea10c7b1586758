/*
 * Events client: the two fetch calls return their results through callbacks along with a
 * ResponseStatus, and IncrementEvent adds steps to an event by its id.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source,
                                   Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId,
                               Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is a uint, so a negative increment cannot be passed.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);

    }
}
