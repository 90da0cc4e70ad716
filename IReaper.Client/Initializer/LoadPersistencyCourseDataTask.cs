/*
 * Loads persisted course file data, then dispatches its storage; any exception goes to
 * InitManager.SetException instead of escaping the task.
 */
using System;
using IReaper.FileData;


namespace IReaper.Initializer
{
    public class LoadPersistencyCourseDataTask:AbstractInitTask
    {
        protected override void JobContent()
        {
            try
            {
                CourseFileDataManager.LoadAllData();
                CourseFileDataManager.DispathStorage();
            }
            catch (Exception ex)
            {
                InitManager.SetException(ex);
            }
        }
    }
}
