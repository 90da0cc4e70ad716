using IReaper.Initializer;

namespace IReaper.Statues
{
    /// <summary>
    /// What a job shows its progress on: the main window's status strip, or nothing.
    /// </summary>
    public interface IiReaperStatusStrip
    {
        string TaskMessage { set; }
        string InfomationMessage { set; }
        int Percentage { set; }
        bool IsBusy { get; set; }
        void BeginAsyncWork(AsyncWork Work);
    }

    /// <summary>
    /// A strip that shows nothing and starts each job at once.
    /// </summary>
    public class EmptyStatusStrip : IiReaperStatusStrip
    {
        public string TaskMessage { set { } }
        public string InfomationMessage { set { } }
        public int Percentage { set { } }
        public bool IsBusy { get; set; }

        public void BeginAsyncWork(AsyncWork Work)
        {
            Work.RunWorkerAsync(this);
        }
    }

    /// <summary>
    /// Lets an init task write its messages and errors on a job's status strip.
    /// </summary>
    public class IStatusStripIInitBridege : IAsyncTaskContainer
    {
        private IiReaperStatusStrip strip;

        public IiReaperStatusStrip IReaperStatusStrip
        {
            get { return strip; }
            set { strip = value; }
        }

        public void SetException(System.Exception e)
        {
            SetMessage(e.Message);
        }

        public void SetMessage(string Message)
        {
            if (strip != null)
            {
                strip.TaskMessage = Message;
            }
        }
    }
}
