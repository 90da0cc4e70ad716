/*
 * Timer that is set to fire fifteen minutes before a course's launch time. Reminders more than a
 * day away are not started; they wait in a shared static list, which a daily monitor timer and
 * system clock changes rescan, starting any reminder now within a day. Start and Stop also ask the
 * linked course to refresh through InvokeCourseUpdate.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using IReaper.CourseData;
using Microsoft.Win32;

namespace IReaper.Remind
{
    class CourseReminder: System.Timers.Timer,IReminder
    {
        private static List<CourseReminder> suspendedReminder;

        private static System.Timers.Timer monitorTimer;

        

        static CourseReminder()
        {
            suspendedReminder = new List<CourseReminder>();
            // The list is created first because this initial check locks and scans it; the monitor
            // timer does not exist yet.
            OnMonitorTimeElasped(null, null);

            //订阅时间改变的事件，当系统中的时间发生改变的时候系统的响应程序
            SystemEvents.TimeChanged += new EventHandler(SystemEvents_TimeChanged);
            monitorTimer = new System.Timers.Timer();
            // The one-day period matches the one-day window that decides which reminders may
            // start.
            monitorTimer.Interval = OneDaySpan.TotalMilliseconds;
            monitorTimer.AutoReset = true;
            monitorTimer.Elapsed += new ElapsedEventHandler(OnMonitorTimeElasped);
            monitorTimer.Start();
           
        }

        static void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            SuspendedTimerCheck();
        }

        static void OnMonitorTimeElasped(object sender, ElapsedEventArgs e)
        {
            SuspendedTimerCheck();
        }

        static readonly TimeSpan OneDaySpan = TimeSpan.FromDays(1);
        static private void SuspendedTimerCheck()
        {
            lock (suspendedReminder)
            {
                // Iterates a copy so entries can be removed from the list inside the loop.
                foreach (CourseReminder cr in suspendedReminder.ToArray())
                {
                    // Example: a launch 20 hours ahead passes and is started; 30 hours ahead stays
                    // suspended until a later check.
                    if (cr.LanuchTime.Subtract(DateTime.Now) <= OneDaySpan)
                    {
                        suspendedReminder.Remove(cr);
                        cr.Start();
                    }
                }
            }
        }

        private  string id;
        public RemindType Type
        {
            get { return RemindType.Course; }
        }

        private Course course;

        public string CourseID
        {
            get { return id; }
            set
            {
                id = value;
                // Setting the Id also looks up the matching Course in the keyed list of all
                // courses.
                this.course = CourseDataManager.AllCourses.KeydList[value];
            }
        }

        private DateTime time = DateTime.MinValue;
        //正式的发送时间，发送的数据将是以今天的时间计算出来
        public DateTime LanuchTime
        {
            get
            {
                return time;
            }
            set
            {

                time = value;
            }
        }

        private void SetInterval()
        {
            TimeSpan remindTime = this.LanuchTime.Subtract(DateTime.Now);
            // Example: a launch 2 hours away gives 105 minutes (6,300,000 ms); a launch 10 minutes
            // away, or already past, gives 1 second.
            if (remindTime.TotalMinutes < 15)
            {
                this.Interval = 1000;
            }
            else
            {
                this.Interval = remindTime.Subtract(new TimeSpan(0, 15, 0)).TotalMilliseconds;

            }
        }
        //程序开始的时候由管理器启动
        public new void Start()
        {
            if (this.LanuchTime.Subtract(DateTime.Now) <= OneDaySpan)
            {
                SetInterval();
                base.Start();
            }
            else
            {
                lock (suspendedReminder)
                {
                    suspendedReminder.Add(this);
                }
            }

            if (this.course != null)
            {
                course.InvokeCourseUpdate();
            }
        }

        //当用户删除了一个提醒的时候发生
        public new void Stop()
        {
            // A suspended reminder was never started, so it is disabled; only then is the
            // suspended list searched and the entry removed.
            if (!this.Enabled)
            {
                lock (suspendedReminder)
                {
                    if (suspendedReminder.Contains(this))
                    {
                        suspendedReminder.Remove(this);
                    }
                }
            }
         
            base.Stop();

            if (this.course != null)
            {
                course.InvokeCourseUpdate();
            }
        }

    }
}
