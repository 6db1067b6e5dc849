using System.Collections.Generic;

/// <summary>
/// Container for a collection of ISchedules.
/// </summary>

namespace Driven.ProcessScheduler {
    /// <summary>
    /// Runs its schedules in list order and merges their tagged output lines into one list.
    /// </summary>
    public interface IScheduleManager {

        /// <summary>
        /// A list of schedules to be executed in order.
        /// </summary>
        List<ISchedule> Schedules { get; }

        /// <summary>
        /// Executes the schedules.
        /// </summary>
        /// <returns>A collection of results.</returns>
        List<string> Execute();
    }
}
