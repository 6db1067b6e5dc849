using System.Collections.Generic;

/// <summary>
/// Container for a collection of Schedules.
/// </summary>

namespace Driven.ProcessScheduler {
    public class ScheduleManager: IScheduleManager {

        /// <summary>
        /// A list of schedules to be executed in order.
        /// </summary>
        public List<ISchedule> Schedules { get; private set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="schedules">A list of schedules to be executed.</param>
        public ScheduleManager(List<ISchedule> schedules) {
            Schedules = schedules;
        }

        /// <summary>
        /// Executes the schedules.
        /// </summary>
        /// <returns>A collection of results.</returns>
        public List<string> Execute() {
            // A schedule that is not due returns an empty array, so it adds nothing here.
            List<string> results = new List<string>();

            // Entries are cast to the concrete Schedule class, so any other ISchedule
            // implementation in the list throws InvalidCastException. Schedules run in list order
            // and output keeps that order.
            foreach (Schedule schedule in Schedules) {
                string[] scheduleExecuteResults = schedule.Execute();
                for (int i = 0; i < scheduleExecuteResults.Length; i++) {
                    // Each output line is prefixed with the component's text, e.g. "Backup -
                    // done". This edits the array the schedule returned before copying it.
                    scheduleExecuteResults[i] = schedule.Component.ToString() + " - " + scheduleExecuteResults[i];
                }
                results.AddRange(scheduleExecuteResults);
            }

            return results;
        }
    }
}
