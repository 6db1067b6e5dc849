using System;
using System.Threading;
using Driven.ProcessScheduler;

namespace MyNamespace
{
    /// <summary>
    /// Starts the schedule manager from the "castle" section of the app config and runs it until
    /// the process is stopped.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            Castle.Windsor.IWindsorContainer windsor = new Castle.Windsor.WindsorContainer(
                new Castle.Windsor.Configuration.Interpreters.XmlInterpreter(
                    new Castle.Core.Resource.ConfigResource("castle"))
            );
            IScheduleManager scheduleManager = (IScheduleManager)windsor.Resolve(typeof(ScheduleManager));

            while (true)
            {
                foreach (string line in scheduleManager.Execute())
                {
                    Console.WriteLine(line);
                }
                Thread.Sleep(1000);
            }
        }
    }
}
