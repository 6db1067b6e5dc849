using System;
using Driven.ProcessScheduler.Interfaces;

/// <summary>
/// A scheduling interface used to schedule and control how often a particular process or program is executed.
/// </summary>

namespace Driven.ProcessScheduler {
    public class Schedule: ISchedule {
        /// <summary>
        /// The name of the schedule.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The component being executed.
        /// </summary>
        public IScheduledComponent Component { get; set; }

        /// <summary>
        /// The time at which the schedule execution should take place each day.
        /// </summary>
        public TimeSpan TimeSchedule {
            get {
                return _timeSchedule;
            }
            set {
                _timeSchedule = value;
                // The two modes exclude each other. Setting one clears the other.
                _repetitionSchedule = 0;
            }
        }
        private TimeSpan _timeSchedule;

        /// <summary>
        /// The number of minutes between the schedule executions should repeat relative to the last executed time.
        /// </summary>
        public int RepetitionSchedule {
            get {
                return _repetitionSchedule;
            }
            set {
                _repetitionSchedule = value;
                _timeSchedule = TimeSpan.Zero;
            }
        }
        private int _repetitionSchedule;

        /// <summary>
        /// The time and date that the schedule was last executed.
        /// </summary>
        public DateTime LastRan { get; private set; }

        /// <summary>
        /// Determines if the schedule is due for execution.
        /// </summary>
        public bool IsDue { get { return DateTime.Now > NextRunDateTime; } }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name">The name of the schedule.</param>
        /// <param name="component">The component to be executed on this schedule.</param>
        /// <param name="timeSchedule">The TimeSpan for when to execute the schedule if using a TimeSchedule.</param>
        /// <param name="repetitionSchedule">The repetition in minutes for when to execute the schedule if using a RepetitionSchedule.</param>
        /// <exception cref="InvalidOperationException">If both schedules are used when the object is created.</exception>
        public Schedule(string name, IScheduledComponent component, TimeSpan timeSchedule, int repetitionSchedule) {
            // Only positive values count as set. Zero or negative in either one is allowed
            // alongside the other.
            if (timeSchedule.Ticks > 0 && repetitionSchedule > 0) {
                throw new InvalidOperationException("Cannot create a schedule with both a Time and a Repetition schedule!");
            }
            Name = name;
            Component = component;
            _timeSchedule = timeSchedule;
            _repetitionSchedule = repetitionSchedule;
            // MaxValue marks "never run", so NextRunDateTime makes the first check due at once.
            LastRan = DateTime.MaxValue;
        }

        /// <summary>
        /// Returns the next Date and Time that the schedule is due to run next.
        /// </summary>
        public DateTime NextRunDateTime {
            get {
                // A schedule that has never run reports a time one second in the past, so IsDue is
                // true on the first check.
                if (LastRan == DateTime.MaxValue) return DateTime.Now.AddSeconds(-1);

                DateTime resultDateTime = DateTime.MaxValue;

                if (TimeSchedule.Ticks != 0) {
                    // A run today pushes the next run to tomorrow; otherwise it falls today. With
                    // 02:00, a run today at 02:00:05 gives tomorrow 02:00.
                    resultDateTime = LastRan.Date == DateTime.Today ? DateTime.Today.Add(TimeSchedule).AddDays(1) : DateTime.Today.Add(TimeSchedule);
                } 
                // This is checked after TimeSchedule, so a repetition value wins if both are
                // non-zero. With repetition 15 and a last run at 10:00, the next run is 10:15.
                if (RepetitionSchedule != 0) {
                    resultDateTime = LastRan.AddMinutes(RepetitionSchedule);
                }

                // If both modes are zero, MaxValue is returned after the first run, so the
                // schedule is never due again.
                return resultDateTime;
            }
        }

        /// <summary>
        /// Executes the supplied component.
        /// </summary>
        public virtual string[] Execute() {
            string[] returnStrings = new string[0];
            if (IsDue) {
                returnStrings = Component.Execute();
                // LastRan is set only after the component returns, so a component that throws
                // leaves the schedule still due.
                LastRan = DateTime.Now;
            }

            return returnStrings;
        }

        public override string ToString() {
            return Name;
        }
    }
}
