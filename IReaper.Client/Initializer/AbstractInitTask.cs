using System;
using System.IO;

namespace IReaper.Initializer
{
    /// <summary>
    /// One step of the program's start. JobContent does the work and tells its messages and errors
    /// to InitManager; a task that has a result leaves it in resultObj.
    /// </summary>
    public abstract class AbstractInitTask
    {
        /// <summary>
        /// The folder of the program's own data: the user ID, the catalogue and its search index.
        /// </summary>
        public static readonly String AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "iReaper");
        public static readonly String IndexFileName = "index.zip";
        public static readonly String DataFileName = "Course.xml";

        protected object resultObj;
        private IAsyncTaskContainer initManager;

        protected abstract void JobContent();

        public void Invoke()
        {
            resultObj = null;
            JobContent();
        }

        public IAsyncTaskContainer InitManager
        {
            get { return initManager; }
            set { initManager = value; }
        }

        public object ResultObject
        {
            get { return resultObj; }
        }
    }
}
