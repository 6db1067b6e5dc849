/*
 * Scheduled component that does no real work and reports a fixed outcome.
 */
using Driven.ProcessScheduler.Interfaces;

namespace MyNamespace
{
    public class ExampleComponentA : IScheduledComponent
    {
        public string[] Execute()
        {
            // Each call returns a new one-element array, and nothing here can fail.
            return new string[] { "Example Component A executed OK!" };
        }

        public override string ToString()
        {
            return "Example Component A";
        }
    }
}
