/// <summary>
/// A process or program that a schedule executes.
/// </summary>

namespace Driven.ProcessScheduler.Interfaces {
    public interface IScheduledComponent {
        /// <summary>
        /// Executes the component.
        /// </summary>
        /// <returns>The component's output lines.</returns>
        string[] Execute();
    }
}
