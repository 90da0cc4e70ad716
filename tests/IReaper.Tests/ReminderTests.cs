/*
 * Checks RemindManager's per-course reminders: toggling through the revert-remind command, the
 * timer interval before a course starts, parking of courses more than a day away, and a reminder
 * that fires only once. The reminders are static, so WithTime unregisters the course and restores
 * its time even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using IReaper.Command;
using IReaper.CourseData;
using IReaper.Remind;
using Xunit;

namespace IReaper.Tests
{
    public class ReminderTests
    {
        // Runs the test with the course's Time moved, and puts the catalogue's Time back after.
        static void WithTime(string id, DateTime time, Action<Course> test)
        {
            Course course = TestEnvironment.Course(id);
            DateTime old = course.Time;
            course.Time = time;
            try
            {
                test(course);
            }
            finally
            {
                // Unregistering here keeps a live timer from running on into other tests.
                RemindManager.UnRegisterRemind(id);
                course.Time = old;
            }
        }

        [Fact]
        public void RevertRemindCommandTogglesTheSelectedCoursesReminder()
        {
            WithTime("1007", DateTime.Now.AddHours(30), course =>
            {
                CourseCollection selected = new CourseCollection(CourseCollectionType.Common);
                selected.Add(course);
                Core.CoreData[CoreDataType.SelectedCourses] = selected;
                CommandBase command = CommandManager.GetCommand(CommandFamily.Command_RevertRemind);

                // The same command registers on the first run and unregisters on the second.
                command.Execute(null);
                Assert.True(RemindManager.IsCourseRegisted("1007"));
                command.Execute(null);
                Assert.False(RemindManager.IsCourseRegisted("1007"));
            });
        }

        [Fact]
        public void ReminderFiresAQuarterBeforeLaunchOrWaitsWhenADayAway()
        {
            // The private static list of suspended reminders, read by reflection so the test can
            // see what is parked in it.
            List<CourseReminder> suspended = (List<CourseReminder>)typeof(CourseReminder)
                .GetField("suspendedReminder", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            WithTime("1008", DateTime.Now.AddHours(2), course =>
            {
                RemindManager.RegisterReminder("1008");
                CourseReminder reminder = RemindManager.reminders["1008"];
                Assert.True(reminder.Enabled);
                // Two hours away gives 120 minus 15, so 105 minutes; the lower bound allows for
                // time passing before registration.
                Assert.InRange(reminder.Interval, TimeSpan.FromMinutes(104.9).TotalMilliseconds, TimeSpan.FromMinutes(105).TotalMilliseconds);
                RemindManager.UnRegisterRemind("1008");

                // Thirty hours away is more than a day, so the reminder is created disabled and
                // parked in the suspended list until it is unregistered.
                course.Time = DateTime.Now.AddHours(30);
                RemindManager.RegisterReminder("1008");
                reminder = RemindManager.reminders["1008"];
                Assert.False(reminder.Enabled);
                Assert.Contains(reminder, suspended);
                RemindManager.UnRegisterRemind("1008");
                Assert.DoesNotContain(reminder, suspended);
            });
        }

        [Fact]
        public void ElapsedReminderTellsOnceAndEnds()
        {
            List<Course> told = new List<Course>();
            // The list is locked because the handler is called from the reminder's timer rather
            // than from the test thread.
            CourseProcessEventHandler handler = delegate(Course c) { lock (told) told.Add(c); };
            RemindManager.Reminded += handler;
            try
            {
                // Under 15 minutes away the timer fires after a second; a timer left running would
                // fire again a second later.
                WithTime("1009", DateTime.Now.AddMinutes(5), course =>
                {
                    RemindManager.RegisterReminder("1009");
                    // 3.5 seconds covers the first firing after one second and would also catch a
                    // second firing.
                    Thread.Sleep(3500);
                    Assert.Equal(new[] { course }, told);
                    Assert.False(RemindManager.IsCourseRegisted("1009"));
                });
            }
            finally
            {
                // Unhooked in finally so a failing test doesn't leave the handler on the static
                // event.
                RemindManager.Reminded -= handler;
            }
        }
    }
}
