/*
 * Toggles a reminder for the selected course: if a reminder is already registered for its Id it is
 * removed, otherwise a new one is registered.
 */
using IReaper.CourseData;
using System.Windows.Forms;
using IReaper.Remind;

namespace IReaper.Command
{
    class RevertRemindCommand : CommandBase
    {
        #region CommandBase 成员

        public override CommandFamily Family
        {
            get { return CommandFamily.Command_RevertRemind; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {

            CourseCollection selectedCs = Core.CoreData[CoreDataType.SelectedCourses]
                    as CourseCollection;

            // Acts only when exactly one course is selected; no selection, several courses or a
            // missing collection leave reminders untouched.
            if (selectedCs == null || selectedCs.Count != 1)
            {
                return;
            }


            // Since Count is 1 here, the index is 0, the single selected course.
            Course selectedCourse = selectedCs[selectedCs.Count - 1];




            if (RemindManager.IsCourseRegisted(selectedCourse.Id))
            {
                RemindManager.UnRegisterRemind(selectedCourse.Id);

            }
            else
            {
                RemindManager.RegisterReminder(selectedCourse.Id);
            }
        }
        #endregion
    }
}
