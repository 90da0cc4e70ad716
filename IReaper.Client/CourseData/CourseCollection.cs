/*
 * Keeps a bindable, sortable list of courses alongside a dictionary keyed by course Id, so a
 * course can be found either as a list item or by its Id. Each instance subscribes in its
 * constructor to static course-file and course-update events. Those handlers repaint rows, drop a
 * course from a Completed collection when none of its files is finished, or add the owning course
 * to an auto-adding Completed collection once a file finishes. Removal runs through RemoveItem,
 * which raises NotifyRemove before the item leaves both stores. SortByTime reorders the list
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace IReaper.CourseData
{
    /// <summary>
    /// 系统中课程的集合
    /// </summary>
    public class CourseCollection : SortableBindingList<Course>
    {
        #region Events
        /// <summary>
        /// Raised by RemoveItem with the index of the course about to be removed.
        /// </summary>
        private NotifyBindingListItemRemoveEventHandler notifyRemove;
       
        /// <summary>
        /// 当移除元素的时候触发该事件
        /// </summary>
        public event NotifyBindingListItemRemoveEventHandler NotifyRemove
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a handler in the delegate combine.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                notifyRemove += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                notifyRemove -= value;
            }
        }
        #endregion

        #region Variables
        private CourseCollectionType type;
        /// <summary>
        /// Mirrors the list by course Id; Add, RemoveItem and Clear each update both stores so they
        /// stay in step.
        /// </summary>
        Dictionary<string, Course> dic;

        /// <summary>
        /// True for collections built by the constructor and false for those from
        /// GetTypedCoursesCollection, which therefore never gain courses from file-state events.
        /// </summary>
        private bool isAutoAdded;       
        #endregion

        #region Constructors

        /// <summary>
        /// 创建CourseCollection对象
        /// </summary>
        /// <param name="Type">课程的类型</param>
        public CourseCollection(CourseCollectionType Type)
        {
            dic = new Dictionary<string,Course>();
            type = Type;
            isAutoAdded=true;
            // Both events are static, so every instance hears about every course and filters by
            // IndexOf in its handlers.
            FileData.CourseFileData.StatueChanged += new IReaper.FileData.FileDataStatueChangedEventHandler(CourseFileData_StatueChange);
            Course.OnCourseUpdated += new CourseUpdatedEventHandler(Course_OnCourseUpdated);
        }


        #endregion

        #region Indexers
        /// <summary>
        /// Returns the live dictionary, not a copy; edits made through it bypass the list and its
        /// change events.
        /// </summary>
        public Dictionary<string, Course> KeydList
        {
            get { return dic; }
        }

        #endregion

        #region Properties
        public CourseCollectionType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }        
        #endregion

        #region Methods
        /// <summary>
        /// 往集合中添加课程
        /// </summary>
        /// <param name="course">要添加的课程</param>
        public void Add(Course course)
        {
            // Makes a repeated add a no-op; without it, dic.Add would throw on a second course
            // with the same Id.
            if (Contains(course)) return;
            dic.Add(course.Id, course);
            base.Add(course);
        }

        /// <param name="course"></param>
        /// <returns></returns>
        public bool Contains(Course course)
        {
            // A different Course object that carries an Id already present still counts as
            // contained.
            if (base.Contains(course))
                return true;
            else
                return dic.ContainsKey(course.Id);
        }

        /// <summary>
        /// 创建同类型的课程集合
        /// </summary>
        public virtual CourseCollection GetTypedCoursesCollection()
        {
            // The object initializer can set the private field because the code runs inside the
            // same class.
            return new CourseCollection(type) { isAutoAdded = false };
        }       

        /// <summary>
        /// 清空这个集合
        /// </summary>
        public void Clear() 
        {
            base.Clear();
            // A Reset: a grid bound to the list fails on a deleted item at index -1.
            base.OnListChanged(
               new ListChangedEventArgs(ListChangedType.Reset, -1));
            if (dic != null)
                dic.Clear();
        }
        protected override void RemoveItem(int index)
        {
            // The handler runs while the item is still at this index, so it can read the course
            // being removed.
            if (notifyRemove != null) notifyRemove(index);
            Course course = this[index];
            dic.Remove(course.Id);
            base.RemoveItem(index);
        }

        #endregion

        #region Event Handlers
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void Course_OnCourseUpdated(Course course)
        {
            int i = -1;
            // ResetItem raises an ItemChanged notification so a bound row redraws with the updated
            // course.
            if ((i = this.IndexOf(course)) >= 0)
            {
                ResetItem(i);
            }
        }
        /// <summary>
        /// 当课程的状态发生变化的时候候调用该方法
        /// </summary>
        /// <param name="Data">状态发生变化的课程文件</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        void CourseFileData_StatueChange(FileData.CourseFileData Data)
        {
            // IndexOf is -1 when the owning course is not in this collection.
            int selected = this.IndexOf(Data.Owner);
            bool PPTed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.PPT);
            bool Videoed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.Video);
            bool Codeed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.Code);
            bool QAed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.QA);
            bool WMVed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.WMV);
            bool MP3ed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.MP3);
            bool MP4ed = FileData.CourseFileData.IsCourseFileFinished(Data.Owner.MP4);
            bool COMed = FileData.CourseFileData.IsCourseFileFinished(Data);
            // For example, if a course is listed in a Completed collection and none of its seven
            // files is finished, it is removed. If it is listed and this file has just finished or
            // been created, its row is reset. If it is not listed, it is added only when the
            // collection auto-adds, is of the Completed type and this file is finished.
            bool COMcreated = Data.RunState == FileData.RunningStatue.Created;
            //检测此课程是否被选中在CourseCollection中
            //if the course is selected
            if (selected >= 0)
            {
                //检查此课程是否已经下载完成
                //if it isn't finished
                if (!(PPTed || Videoed || Codeed || QAed || MP3ed || MP4ed|| WMVed) && type == CourseCollectionType.Completed)
                {
                    //从集合中移除后返回
                    //remove the course
                    RemoveItem(selected);                  
                }
                //if the course file was finished or just created
                else if( COMed|| COMcreated )
                {
                    //更新集合
                    //update the collection
                    ResetItem(selected);                    
                }
            }
            else if (isAutoAdded && (COMed != false) && type == CourseCollectionType.Completed)
            {
                //如果未选择中此课程
                //if the course isn't selected                
                //将课程添加到集合中
                //add the course to the collection                
                Add(Data.Owner);
            }
        }       
        #endregion
        #region Sort
        public void SortByTime()
        {
            // Sorting the backing list in place raises no per-item events, so the Reset below
            // tells bound controls to reload everything; dic is keyed by Id and needs no change.
            List<Course> clist = (Items as List<Course>);           
            clist.Sort(compare);
            base.OnListChanged(new System.ComponentModel.ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        /// <summary>
        /// TimeComparer holds no state, so one shared instance serves every collection.
        /// </summary>
        private static TimeComparer compare=new TimeComparer();
        #endregion       
    }
    #region Comparer
    class TimeComparer : IComparer<Course>
    {
        #region IComparer<Course> Members

        /// <summary>
        /// Descending by Time: with x at 10 ticks and y at 20, the result is 1, so the later course
        /// sorts first.
        /// </summary>
        public int Compare(Course x, Course y)
        {
            long tx = x.Time.Ticks, ty = y.Time.Ticks;
            if (tx < ty)
                return 1;
            else if (tx == ty)
                return 0;
            else
                return -1;
        }

        #endregion
    }
    #endregion
}
