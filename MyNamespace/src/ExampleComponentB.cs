/*
 * Scheduled component with the same shape as component A, reporting its own fixed outcome.
 */
using Driven.ProcessScheduler.Interfaces;

namespace MyNamespace
{
    public class ExampleComponentB : IScheduledComponent
    {
        public string[] Execute()
        {
            // Returns a new single-message array on every call.
            return new string[] { "Example Component B executed OK!" };
        }

        public override string ToString()
        {
            return "Example Component B";
        }
    }
}
