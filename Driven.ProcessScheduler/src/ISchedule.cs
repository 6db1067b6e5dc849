using System;
using Driven.ProcessScheduler.Interfaces;

/// <summary>
/// A scheduling interface used to schedule and control how often a particular process or program is executed.
/// </summary>

namespace Driven.ProcessScheduler {
    /// <summary>
    /// Describes one timed job. TimeSchedule and RepetitionSchedule are alternative modes for when
    /// it runs.
    /// </summary>
    public interface ISchedule {
        /// <summary>
        /// The name of the schedule.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The component being executed.
        /// </summary>
        IScheduledComponent Component { get; set; }

        /// <summary>
        /// The time at which the schedule execution should take place each day.
        /// </summary>
        TimeSpan TimeSchedule { get; set; }

        /// <summary>
        /// The number of minutes between the schedule executions should repeat relative to the last executed time.
        /// </summary>
        int RepetitionSchedule { get; set; }

        /// <summary>
        /// The time and date that the schedule was last executed.
        /// </summary>
        DateTime LastRan { get; }

        /// <summary>
        /// Determines if the schedule is due for execution.
        /// </summary>
        bool IsDue { get; }

        /// <summary>
        /// Returns the next Date and Time that the schedule is due to run next.
        /// </summary>
        DateTime NextRunDateTime { get; }

        /// <summary>
        /// Executes the supplied component.
        /// </summary>
        string[] Execute();

        /// <summary>
        /// Redeclared so implementations supply a display name. The manager does not call this; it
        /// tags output with Component.ToString().
        /// </summary>
        string ToString();
    }
}
