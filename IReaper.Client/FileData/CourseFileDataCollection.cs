/*
 * Keeps a sortable, bindable list of course files in step with the static
 * CourseFileData.StatueChanged event. The base constructor subscribes the abstract handler, so
 * each instance hears every file's state change until RemoveHook detaches it. The running subclass
 * holds only requested or running files: Created or Finished drops a file, a listed file gets its
 * row refreshed, and a new RunRequest or Running file is appended.
 */
using System;
using System.Collections.Generic;

namespace IReaper.FileData
{
    [Serializable]
    public abstract class CourseFileDataCollection : SortableBindingList<CourseFileData>
    {
        /// <summary>
        /// Kept so that RemoveHook detaches the same delegate the constructor attached.
        /// </summary>
        FileDataStatueChangedEventHandler handler;

        protected abstract void CourseFileData_StatueChange(CourseFileData Data);

        public CourseFileDataCollection()
        {
            handler = new FileDataStatueChangedEventHandler(CourseFileData_StatueChange);
            CourseFileData.StatueChanged += handler;
        }

        public void RemoveHook()
        {
            CourseFileData.StatueChanged -= handler;
        }
    }

    public class RunningCourseFileDataCollection : CourseFileDataCollection
    {
        private Boolean _isHook;

        /// <summary>
        /// The base constructor has already subscribed, so passing false unsubscribes at once and
        /// leaves a plain list.
        /// </summary>
        public RunningCourseFileDataCollection(Boolean isHook)
        {
            if (!isHook)
            {
                this.RemoveHook();
            }
            _isHook = isHook;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected override void CourseFileData_StatueChange(CourseFileData Data)
        {
            Int32 index = -1;
            if (Data.RunState == RunningStatue.Created ||
                Data.RunState == RunningStatue.Finished)
            {
                lock (this)
                {
                    if (this.Contains(Data))
                        this.Remove(Data);
                }
            }
            else if ((index = this.IndexOf(Data)) >= 0)
            {
                // ResetItem raises a change notification for that row, so bound views redraw the
                // file's new state.
                this.ResetItem(index);
            }
            else if (Data.RunState == RunningStatue.RunRequest || Data.RunState == RunningStatue.Running)
            {
                Add(Data);
                this.ResetItem(this.Count - 1);
            }
        }

        public new void Add(CourseFileData Data)
        {
            if(this.Contains(Data))
                return;
            base.Add(Data);
        }
    }
}
