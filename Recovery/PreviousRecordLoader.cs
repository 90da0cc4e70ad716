using System;
using IReaper.FileData;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace IReaper
{
	/// <summary>
	/// Loads downloading records to memory 
	/// from the local temporary file
	/// </summary>
	public class PreviousRecordLoader
	{
		#region Fields
		private static CourseFileDataStorage newStorage;
		#endregion

		/// <summary>
		/// Load data,typically in processing page loading in IReaper 
		/// </summary>
		/// <param name="path"> data file root path </param>
		public static void LoadDataFile(string path)
		{
			string filepath = Path.Combine(path,@".data");
			// A missing file is not an error: nothing is loaded and RootPath is left unchanged.
			if(!File.Exists(filepath))	return;
			FileStream stream = null;
			try
			{
				stream = new FileStream(filepath,FileMode.Open);
				BinaryFormatter formatter = new BinaryFormatter();
				// An already loaded collection wins, and the file is not read.
				if(CourseDataManager.Courses == null)	
					CourseDataManager.Courses = formatter.Deserialize(stream)
						as CoursesCollection;
			}
			catch(Exception ex)
			{
				if(stream != null)
					GC.SuppressFinalize(stream);
				MessageBox.Show(ex.Message);
				// After a failure RootPath is not updated.
				return;
			}
			finally
			{
				if(stream != null)
					stream.Close();
			}
			IReaper.Properties.Settings.Default.RootPath = path;
		}
	}
}
