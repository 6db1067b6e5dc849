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

            // Any ISchedule implementation may be in the list. Schedules run in list order and
            // output keeps that order.
            foreach (ISchedule schedule in Schedules) {
                string[] scheduleExecuteResults = schedule.Execute();
                for (int i = 0; i < scheduleExecuteResults.Length; i++) {
                    // Each output line is prefixed with the component's text, e.g. "Backup -
                    // done". The tagged copies are added; the returned array is left as it was.
                    results.Add(schedule.Component.ToString() + " - " + scheduleExecuteResults[i]);
                }
            }

            return results;
        }
    }
}
