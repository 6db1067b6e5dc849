/*
 * Tests ScheduleManager and Schedule with NUnit, using small components that return one message
 * line. ScheduleManagerTest resolves a manager from a Windsor container built from the "castle"
 * configuration section in SetUp, and also builds managers directly from lists of ISchedule. The
 * expected manager output lines are the component's text, then " - ", then the component's
 * message. ScheduleTest builds Schedule objects directly and checks IsDue, NextRunDateTime and
 * LastRan before and after Execute.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Driven.ProcessScheduler;
using Driven.ProcessScheduler.Interfaces;

namespace Driven.ProcessScheduler.Test
{
    public class TestScheduledComponent1 : IScheduledComponent
    {
        #region IScheduledComponent Members

        public string[] Execute()
        {
            // Blocks for 100 ms, then returns a single line built from ToString.
            System.Threading.Thread.Sleep(100);
            return new string[] { this.ToString() + " executed successfully" };
        }

        #endregion

        public override string ToString()
        {
            return "TestScheduledComponent1";
        }
    }

    public class TestScheduledComponent2 : IScheduledComponent
    {
        #region IScheduledComponent Members

        public string[] Execute()
        {
            System.Threading.Thread.Sleep(100);
            return new string[] { this.ToString() + " executed successfully" };
        }

        #endregion

        public override string ToString()
        {
            return "TestScheduledComponent2";
        }
    }

    /// <summary>
    /// An ISchedule that is not a Schedule: it runs its component on every call.
    /// </summary>
    public class TestOtherSchedule : ISchedule
    {
        public string Name { get; set; }
        public IScheduledComponent Component { get; set; }
        public TimeSpan TimeSchedule { get; set; }
        public int RepetitionSchedule { get; set; }
        public DateTime LastRan { get; private set; }
        /// <summary>
        /// Always due, so the manager runs this schedule on every call whatever TimeSchedule and
        /// RepetitionSchedule hold.
        /// </summary>
        public bool IsDue { get { return true; } }
        public DateTime NextRunDateTime { get { return DateTime.Now; } }

        public string[] Execute()
        {
            // LastRan is recorded before the component runs, so it is set even if the component
            // throws.
            LastRan = DateTime.Now;
            return Component.Execute();
        }
    }

    /// <summary>
    /// Returns the same array on every run.
    /// </summary>
    public class TestFixedArrayComponent : IScheduledComponent
    {
        /// <summary>
        /// The array is static and returned as is on every call, so any change a caller makes to it
        /// shows up on later runs.
        /// </summary>
        static readonly string[] Lines = new string[] { "done" };

        public string[] Execute()
        {
            return Lines;
        }

        public override string ToString()
        {
            return "Fixed";
        }
    }

    public class TestBase
    {
        Castle.Windsor.IWindsorContainer _container;
        protected Castle.Windsor.IWindsorContainer Windsor { get { return _container; } set { _container = value; } }

        public TestBase()
        {
            // Each test fixture instance builds its own container from the XML under the
            // application configuration section named "castle".
            Windsor = new Castle.Windsor.WindsorContainer(
                new Castle.Windsor.Configuration.Interpreters.XmlInterpreter(
                    new Castle.Core.Resource.ConfigResource("castle"))
            );
        }
    }

    [TestFixture]
    public class ScheduleManagerTest : TestBase
    {
        ScheduleManager _scheduleManager;

        [SetUp]
        public void CreateScheduleManager()
        {
            // SetUp resolves the manager before every test; the expected count of 2 depends on the
            // schedules registered in that configuration.
            _scheduleManager = (ScheduleManager)Windsor.Resolve(typeof(ScheduleManager));
            Assert.That(_scheduleManager, Is.Not.Null);
            Assert.That(_scheduleManager.Schedules.Count, Is.EqualTo(2));
        }

        [Test]
        public void RunScheduleManager()
        {
            DateTime now = DateTime.Now;

            var result = _scheduleManager.Execute();
            Assert.IsTrue(result.Contains("TestScheduledComponent1 - TestScheduledComponent1 executed successfully"));
            Assert.That(result.Contains("TestScheduledComponent2 - TestScheduledComponent2 executed successfully"));
            // A LastRan later than the time taken before Execute shows that the first schedule
            // actually ran.
            Assert.That(_scheduleManager.Schedules[0].LastRan > now);
        }

        [Test]
        public void RunAnyISchedule()
        {
            // Name is left unset, yet the expected line is still prefixed with the component's
            // text.
            ScheduleManager scheduleManager = new ScheduleManager(new List<ISchedule> { new TestOtherSchedule { Component = new TestScheduledComponent2() } });
            Assert.That(scheduleManager.Execute(), Is.EqualTo(new[] { "TestScheduledComponent2 - TestScheduledComponent2 executed successfully" }));
        }

        [Test]
        public void LeaveTheComponentsArrayAsItWas()
        {
            TestFixedArrayComponent component = new TestFixedArrayComponent();
            // A zero time of day with a repetition of 1 is accepted by the constructor.
            ScheduleManager scheduleManager = new ScheduleManager(new List<ISchedule> { new Schedule("Fixed", component, TimeSpan.Zero, 1) });
            Assert.That(scheduleManager.Execute(), Is.EqualTo(new[] { "Fixed - done" }));
            // A second direct call still yields "done", so the manager must not have written its
            // prefixed text back into the shared array.
            Assert.That(component.Execute(), Is.EqualTo(new[] { "done" }));
        }
    }

    [TestFixture]
    public class ScheduleTest
    {

        [Test]
        public void CreateNewSchedule()
        {
            TestScheduledComponent1 testComponent = new TestScheduledComponent1();
            // Parses as a time of day of 11 hours 30 minutes.
            TimeSpan timeSchedule = TimeSpan.Parse("11:30");
            int repetitionSchedule = 90;

            // A time and a repetition together are refused.
            Assert.Throws<InvalidOperationException>(() => new Schedule("Test", testComponent, timeSchedule, repetitionSchedule));

            Schedule schedule = new Schedule("Test", testComponent, timeSchedule, 0);
            Assert.That(schedule.Component, Is.EqualTo(testComponent));
            Assert.That(schedule.TimeSchedule, Is.EqualTo(timeSchedule));
            Assert.That(schedule.RepetitionSchedule, Is.EqualTo(0));

            // A new schedule is due at once; after one run it is no longer due, because the next
            // run moves to the following day.
            Assert.That(schedule.IsDue, Is.True);
            schedule.Execute();
            Assert.That(schedule.IsDue, Is.False);
        }

        [Test]
        public void CreateTimeScheduledComponent()
        {
            TimeSpan timeSchedule = TimeSpan.Parse("11:00");

            Schedule schedule = new Schedule("Test", new TestScheduledComponent1(), timeSchedule, 0);
            // Before any run, the next run time lies in the past, which is what makes a new
            // schedule due.
            Assert.That(schedule.NextRunDateTime, Is.LessThan(DateTime.Now));
            schedule.Execute();

            // The expected time is today's date plus the configured time of day, moved forward one
            // day, because the run has just happened.
            DateTime nextDateTime = DateTime.Today.Add(timeSchedule).AddDays(1); // Should be tomorrow
            Assert.That(schedule.NextRunDateTime, Is.EqualTo(nextDateTime));
        }

        [Test]
        public void CreateRepetitionScheduledComponent()
        {
            int repetitionSchedule = 90;
            // A time of 00:00 with a repetition is not refused, unlike 11:30 with a repetition, so
            // a zero time counts as no time of day.
            Schedule schedule = new Schedule("Test", new TestScheduledComponent1(), TimeSpan.Parse("00:00"), repetitionSchedule);
            Assert.That(schedule.NextRunDateTime, Is.LessThan(DateTime.Now));
            schedule.Execute();

            // The expected time is the last run plus the repetition; for example, 90 minutes after
            // 14:00:00 gives 15:30:00.
            DateTime nextDateTime = schedule.LastRan.AddMinutes(repetitionSchedule);
            Assert.That(schedule.NextRunDateTime, Is.EqualTo(nextDateTime));
        }
    }
}
