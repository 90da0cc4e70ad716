/*
 * Converts the course records saved in the .data file under a root folder into storage records,
 * showing progress in a small dialog. Loading the form starts a BackgroundWorker that deserializes
 * the shared course list if it is unset. It then hands each course's ppt, code and video records
 * to CourseFileDataManager and renames .data to .data.back. Progress and errors reach the UI
 * thread through ReportProgress, and after reporting an error the worker blocks on an
 * AutoResetEvent until the message box has been shown. The form refuses to close while the worker
 * runs and closes itself when the worker completes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using IReaper.FileData;

namespace IReaper
{
	/// <summary>
	/// Summary description for ProgressFileDialog.
	/// </summary>
	public class ProgressFileDialogBase : System.Windows.Forms.Form
	{
		private IReaper.FileData.CourseFileDataStorage newStorage;
		string path = null;
		string filePath;
		/// <summary>
		/// Paces the worker against the UI: the worker waits on it after reporting an exception,
		/// and ProgressChanged sets it once the message box is dismissed, so errors are shown one
		/// at a time.
		/// </summary>
		AutoResetEvent auto = new AutoResetEvent(false);
		long lastIndex = -2;
		private System.Windows.Forms.ProgressBar fileProgressBar;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label fileMessageLabel;
		protected BackgroundWorker bWorker;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ProgressFileDialogBase()
		{
			InitializeComponent();

			// One storage instance, overwritten by CopyTo for every record converted.
			newStorage = new IReaper.FileData.CourseFileDataStorage();
		}

		public ProgressFileDialogBase(string Path):this()
		{
			path = Path;
			IReaper.Properties.Settings.Default.RootPath = path;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			bWorker.RunWorkerAsync();
		}

		protected virtual void TaskEntry(object sender,DoWorkEventArgs e)
		{
			try
			{
				LoadDataFile();
				// With no file or nothing deserialized, conversion is skipped and .data is not
				// renamed.
				if(CourseDataManager.Courses == null)	return;
				Convert();
			}
			catch(Exception ex)
			{
				bWorker.ReportProgress(0,ex);
				auto.WaitOne();
			}
		}

		private void Convert()
		{
			string filepath = Path.Combine(path,@".data");

			CourseFileDataManager.LoadAllData();

			CoursesCollection courses = CourseDataManager.Courses;
			int count = courses.Count;
			int percentage = 0;
			for(int i=0;i<count;++i)
			{//Percentage = index * 100 / count
				Course course = courses[i];
				
				// Each course gets three evenly spaced steps; with count = 4 and i = 1 these come
				// out as 25, 33 and 41, because integer division truncates (400 / 4 / 3 = 33).
				percentage = (i) * 100 / count;
				CheckAndUploadCourseFileData(course.ppt,percentage);
				percentage = (3*i+1) * 100 / count/3;
				CheckAndUploadCourseFileData(course.code,percentage);
				percentage = (3*i + 2) * 100 / count/3;
				CheckAndUploadCourseFileData(course.video,percentage);
			}

			CourseFileDataManager.CloseRecordFile();
			// Renaming keeps the old file but leaves LoadDataFile nothing to find next time, so
			// the conversion does not repeat for this folder.
			File.Move(filepath,Path.Combine(path,@".data.back"));
		}

		private void CheckAndUploadCourseFileData(CourseFileData Data,int percentage)
		{
			try
			{
				if(Data == null)	return;
				// Records never started (nothing read and still Created) are not carried over.
				if(Data.readSize <= 0 && 
					Data.runningState == RunningStatue.Created)	return;
				Data.CopyTo(ref newStorage);
				CourseFileDataManager.ApplyNewStorage(ref newStorage);
				lastIndex = newStorage.Index;
				bWorker.ReportProgress(percentage,Data.course.headline);
			}
			catch(Exception ex)
			{
				bWorker.ReportProgress(percentage,ex);
				auto.WaitOne();
			}
		}

		public void LoadDataFile()
		{
			filePath = Path.Combine(path,@".data");
			if(!File.Exists(filePath))	return;
			FileStream stream = null;
			try
			{
				stream = new FileStream(filePath,FileMode.Open);
				BinaryFormatter formatter = new BinaryFormatter();
				if(CourseDataManager.Courses == null)	
					CourseDataManager.Courses = formatter.Deserialize(stream)
						as CoursesCollection;
			}
			catch(Exception ex)
			{
				if(stream != null)
					GC.SuppressFinalize(stream);
				bWorker.ReportProgress(0,ex);
				auto.WaitOne();
			}
			finally
			{
				if(stream != null)
					stream.Close();
			}
		}

		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			fileProgressBar.Value = e.ProgressPercentage;
			string msg = e.UserState as string;
			if(msg != null)
				fileMessageLabel.Text = msg;
			else
			{
				Exception ex = e.UserState as Exception;
				if(ex != null)
				{
					MessageBox.Show( ex.Message);
					auto.Set();
				}
			}
		}

		private void TaskFinished(object sender, RunWorkerCompletedEventArgs e)
		{
			if(e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
			}
			this.Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if(bWorker.IsBusy)
			{
				// Closing is refused while the worker runs; TaskFinished calls Close again once
				// the worker completes.
				e.Cancel = true;
			}
			base.OnClosing (e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bWorker = new System.ComponentModel.BackgroundWorker();
			this.fileProgressBar = new System.Windows.Forms.ProgressBar();
			this.fileMessageLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bWorker
			// 
			this.bWorker.WorkerReportsProgress = true;
			this.bWorker.WorkerSupportsCancellation = true;
			this.bWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.TaskEntry);
			this.bWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.TaskFinished);
			this.bWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ProgressChanged);
			// 
			// fileProgressBar
			// 
			this.fileProgressBar.Location = new System.Drawing.Point(27, 77);
			this.fileProgressBar.Name = "fileProgressBar";
			this.fileProgressBar.Size = new System.Drawing.Size(311, 23);
			this.fileProgressBar.TabIndex = 0;
			// 
			// fileMessageLabel
			// 
			this.fileMessageLabel.AutoEllipsis = true;
			this.fileMessageLabel.Location = new System.Drawing.Point(25, 47);
			this.fileMessageLabel.Name = "fileMessageLabel";
			this.fileMessageLabel.Size = new System.Drawing.Size(313, 15);
			this.fileMessageLabel.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(25, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "正在转换";
			// 
			// ProgressFileDialogBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(371, 137);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.fileMessageLabel);
			this.Controls.Add(this.fileProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProgressFileDialogBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "转换文件";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
