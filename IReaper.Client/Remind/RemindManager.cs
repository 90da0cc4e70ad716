using System.Collections.Generic;
using System.Timers;
using IReaper.CourseData;

namespace IReaper.Remind
{
    /// <summary>
    /// Holds one reminder per course. When a reminder elapses the course is announced once through
    /// Reminded (on a pool thread) and the reminder ends.
    /// </summary>
    public class RemindManager
    {
        public static event CourseProcessEventHandler Reminded;

        internal static readonly Dictionary<string, PersistentCourseReminder> reminders = new Dictionary<string, PersistentCourseReminder>();

        public static bool IsCourseRegisted(string id)
        {
            lock (reminders)
            {
                return reminders.ContainsKey(id);
            }
        }

        public static void RegisterReminder(string id)
        {
            PersistentCourseReminder reminder = new PersistentCourseReminder();
            reminder.CourseID = id;
            reminder.LanuchTime = CourseDataManager.AllCourses.KeydList[id].Time;
            reminder.Elapsed += new ElapsedEventHandler(OnReminderElapsed);
            lock (reminders)
            {
                reminders[id] = reminder;
            }
            reminder.Start();
        }

        public static void UnRegisterRemind(string id)
        {
            Remove(id);
        }

        // Returns false when the course had no reminder, so a second elapse of the same timer
        // tells nothing.
        static bool Remove(string id)
        {
            PersistentCourseReminder reminder;
            lock (reminders)
            {
                if (!reminders.TryGetValue(id, out reminder))
                {
                    return false;
                }
                reminders.Remove(id);
            }
            reminder.Stop();
            reminder.Dispose();
            return true;
        }

        static void OnReminderElapsed(object sender, ElapsedEventArgs e)
        {
            string id = ((CourseReminder)sender).CourseID;
            CourseProcessEventHandler handler = Reminded;
            if (Remove(id) && handler != null)
            {
                handler(CourseDataManager.AllCourses.KeydList[id]);
            }
        }
    }
}
