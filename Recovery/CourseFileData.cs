using System;
using System.ComponentModel;

namespace IReaper
{
	/// <summary>
	/// Represents the type of a file,Video,PPT or Code
	/// </summary>
	internal enum TaskType : int
	{
		/// <summary>
		/// PPT that contains the demo of the course
		/// </summary>
		PPT,
		/// <summary>
		/// C#/C++/Java code
		/// </summary>
		Code,
		/// <summary>
		/// Video file of the course
		/// </summary>
		Video,
		/// <summary>
		/// Regarded as all of the three ones above
		/// </summary>
		All
	}

	/// <summary>
	/// Represents running status of a task
	/// </summary>
	internal enum RunningStatue : int
	{
		/// <summary>
		/// Task has been created
		/// </summary>
		Created,
		/// <summary>
		/// Request a state that is other than zero
		/// </summary>
		RunRequest,
		/// <summary>
		/// two-stage starting task
		/// </summary>
		RunQueued,
		/// <summary>
		/// Running
		/// </summary>
		Running,
		/// <summary>
		/// Stopping task
		/// </summary>
		StopRequest,
		/// <summary>
		/// Stoped
		/// </summary>
		Stopped,
		/// <summary>
		/// exception occured during transfer or invalid uri
		/// </summary>
		Error,
		/// <summary>
		/// finished task without errors
		/// </summary>
		Finished
	}

	/// <summary>
	/// Represents lifelong positon of a task
	/// </summary>
	internal enum LifetimePosition : int
	{
		/// <summary>
		/// As long as the task is created(this is always what we should execute first)
		/// </summary>
		TaskCreated,
		/// <summary>
		/// After allocating an intance of WebClient class 
		/// as well as assigning an event delegate 
		/// </summary>
		DownloadCreated,
		/// <summary>
		/// Getting the remote file's size and create a local one
		/// that has the same size as the remote file
		/// </summary>
		LocalFileCreated,
		/// <summary>
		/// Represent that the task is downloading the remote file
		/// </summary>
		Downloading,
		/// <summary>
		/// Mark downloading process finished
		/// </summary>
		DownloadFinished,
		/// <summary>
		/// Convert file extension to local supported one if it's compatible
		/// </summary>
		ExtensionChange,
		/// <summary>
		/// UnCompress code archive to local directory
		/// </summary>
		UnCompressing,
		/// <summary>
		/// All above processes are completed
		/// </summary>
		DownloadProcessed
	}
	
	/// <summary>
	/// The field layout is part of the serialized record format. Renaming or retyping a field
	/// breaks reading older files.
	/// </summary>
	[Serializable]
	class CourseFileData
	{
		/// <summary>
		/// Static, so it is shared by all instances and is not serialized with them.
		/// </summary>
		public static AsyncOperation @async;

		public Course course;
		public string message;
		public string taskRoot;
		public string fileName;
		public string remotepath;

		public long totalSize;
		public long readSize;

		public TaskType filetype;
		public RunningStatue runningState;
		public CourseFileDataStatueWrapper statue;
		public LifetimePosition lifetime;
		
		/// <summary>
		/// Enums are converted by their numeric value. The member order of TaskType, RunningStatue
		/// and LifetimePosition must match the IReaper.FileData enums, and every value must fit in
		/// a byte.
		/// </summary>
		public void CopyTo(ref IReaper.FileData.CourseFileDataStorage Data)
		{
			// The caller reuses one storage instance across calls. Resetting Index here keeps the
			// previous record's index from carrying over.
			Data.Index = -1;
			// Requires course to be set; a record without a course throws NullReferenceException
			// here.
			Data.ID = course.id;
			Data.RootPath = taskRoot;
			Data.FileName = fileName;
			Data.Length = totalSize;
			Data.Read = readSize;
			Data.RemotePath = remotepath;
			Data.RunState = (IReaper.FileData.RunningStatue)(byte)runningState;
			Data.LifetimeStatue = (IReaper.FileData.LifetimePosition)(byte)lifetime;
			Data.Type = (IReaper.FileData.FileType)(byte)filetype;
		}

		private void OnStatueChange(object obj)
		{

		}
	}

	[Serializable]
	class CourseFileDataStatueWrapper
	{
		public LifetimePosition position;
		public RunningStatue runstatue;
	}
}
