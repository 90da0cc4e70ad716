/*
 * Relocates course files under a folder policy and imports files, from an export folder or a
 * single path, into the matching course file entries. TransferCourseFileData checks the
 * destination root and derives each file's relative folder from the path manager. OperateOneFile
 * then moves or copies the file, and on success the caller is notified and the file's storage is
 * pointed at the new relative folder. Moves clear emptied source folders through VacaumFolder. The
 * import methods pick the target slot, mark it finished and processed, copy the file into place
 * and refresh its storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IReaper.PathManager;
using System.ComponentModel;
using IReaper.FileData;
using IReaper.CourseData;

namespace IReaper.FileUtils
{
    public class FileTransferManager
    {
        public static void TransferCourseFileData(CourseFileData[] files, PathPolicyType policy, bool overwrite, string rootFolderPath, OperationType operation, FileTransferDelegate onOneFileTransfered)
        {
            if (string.IsNullOrEmpty(rootFolderPath) || !Directory.Exists(rootFolderPath))
            {
                throw new DirectoryNotFoundException();
            }
            foreach (CourseFileData f in files)
            {
                // calculate path
                string rPath = Manager.GetRelativePath(f, policy);
                // Example: root D:\Courses and relative folder Speaker\Headline give
                // D:\Courses\Speaker\Headline, created when absent.
                string fullPath = Path.Combine(rootFolderPath, rPath);
                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);
                }
                if (OperateOneFile(f, fullPath, overwrite, operation))
                {
                    // raise notification
                    if (onOneFileTransfered != null)
                    {
                        // The callback runs before the storage reload, so f.FilePath still gives
                        // the old location; afterwards only the relative folder, not
                        // rootFolderPath, is stored. Files that were not transferred keep their
                        // storage.
                        onOneFileTransfered(f, f.FilePath, fullPath);
                    }
                    // update storage
                    f.Storage.RootPath = rPath;
                    f.ReloadPathFromStorage();
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the file alone when the destination equals the source path
        /// ignoring case, when the source is missing, or when a move target exists and overwrite is
        /// off. A copy onto an existing name with overwrite off makes File.Copy throw instead.
        /// </summary>
        private static bool OperateOneFile(CourseFileData file, string des, bool overwrite, OperationType operation)
        {
            string name = Path.Combine(des, file.FileName);
            if (name.ToLower() == file.FilePath.ToLower())
            {
                return false;
            }
            if (!File.Exists(file.FilePath))
            {
                return false;
            }
            if (operation == OperationType.Move)
            {
                if (File.Exists(name))
                {
                    if (overwrite)
                    {
                        File.Delete(name);
                    }
                    else
                    {
                        return false;
                    }
                }

                // After the move, file.RootPath still names the old folder, because the caller
                // reloads storage only later, so the cleanup starts there.
                File.Move(file.FilePath, Path.Combine(des, file.FileName));

                // vacaum old folders
                VacaumFolder(file.RootPath);

            }
            else if (operation == OperationType.Copy)
            {
                File.Copy(file.FilePath, name, overwrite);
            }
            return true;
        }

        /// <summary>
        /// Delete all the empty folder above the current folder(include current folder), recursively. 
        /// </summary>
        /// <param name="folderPath"></param>
        private static void VacaumFolder(string folderPath)
        {
            // Example: moving the only file out of A\B deletes B, then A if it is now empty,
            // stopping at the first ancestor that holds anything.
            DirectoryInfo info = new DirectoryInfo(folderPath);
            while (info.GetFileSystemInfos().Length == 0)
            {
                info.Delete();
                info = info.Parent;
            }
        }

        /// <summary>
        /// Import a serial of CourseFileData to Temp.
        /// </summary>
        /// <param name="ExportLogPath"> The Exported log file path.</param>
        /// <param name="OnProgress">The method to notify the progressing. Parameter UserState will be the file that just been imported, and ProgressPercentage stands for the current progress</param>
        public static void ImportCourseFileDataFromExportedFolder(string ExportLogPath, bool overwrite, ProgressChangedEventHandler OnProgress)
        {
            FileInfo logFile = new FileInfo(ExportLogPath);
            if (!logFile.Exists) throw new FileNotFoundException("Please input valide .export file", ExportLogPath);
            // load all courses
            Dictionary<string, Course> allCourse = CourseDataManager.AllCourses.KeydList;
            // load export context
            string exportFolder = logFile.DirectoryName;
            // Entries whose course id is unknown, or whose course has no slot for that file type,
            // are skipped.
            CourseFileDataStorage[] fileSts = CourseFileDataManager.LoadExportList(ExportLogPath);
            // import one by one
            for (int i = 0; i < fileSts.Length; i++)
            {
                CourseFileDataStorage cfs = fileSts[i];
                string id = cfs.ID;
                if (!allCourse.ContainsKey(id))
                {
                    continue;
                }
                Course correspondingCourse = allCourse[id];
                CourseFileData targetFile = null;
                switch (cfs.Type)
                {
                    case FileType.Code:
                        targetFile = correspondingCourse.Code;
                        break;
                    case FileType.PPT:
                        targetFile = correspondingCourse.PPT;
                        break;
                    case FileType.QA:
                        targetFile = correspondingCourse.QA;
                        break;
                    case FileType.Video:
                        targetFile = correspondingCourse.Video;
                        break;
                    case FileType.Zune:
                        targetFile = correspondingCourse.WMV;
                        break;
                    case FileType.MP4:
                        targetFile = correspondingCourse.MP4;
                        break;
                    case FileType.MP3:
                        targetFile = correspondingCourse.MP3;
                        break;
                    default:
                        break;
                }
                if (targetFile == null)
                {
                    continue;
                }
                string origin = Path.Combine(exportFolder, cfs.FilePath);
                // The entry is used only when its path resolves inside the export folder and its
                // FileName is a bare name without directory parts.
                if (!IsInsideFolder(origin, exportFolder) || Path.GetFileName(cfs.FileName) != cfs.FileName)
                {
                    continue;
                }
                targetFile.FileName = cfs.FileName;
                string target = targetFile.FilePath;
                // Statuses are set before the overwrite check, so an entry whose target already
                // exists is still marked finished and processed though nothing is copied.
                targetFile.RunState = RunningStatue.Finished;
                targetFile.LifetimeStatue = LifetimePosition.DownloadProcessed;

                if (!overwrite && File.Exists(target))
                {
                    continue;
                }
                if (OnProgress != null)
                {
                    // Progress comes from the entry index and is reported before copying: with 10
                    // entries the fifth reports 4*100/10 = 40, the first 0 and the last 90.
                    // UserState is the target file and the sender is null.
                    int currentProgree = i * 100 / fileSts.Length;
                    ProgressChangedEventArgs eArgs = new ProgressChangedEventArgs(currentProgree, targetFile);
                    OnProgress(null, eArgs);
                }
                if (!Directory.Exists(targetFile.RootPath))
                {
                    Directory.CreateDirectory(targetFile.RootPath);
                }
                File.Copy(origin, target, overwrite);
                // The storage field is passed by ref so ApplyNewStorage can replace it before
                // Flush persists it.
                CourseFileDataManager.ApplyNewStorage(ref targetFile.Storage);
                targetFile.Storage.Flush();
            }
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            string full = Path.GetFullPath(path);
            // GetFullPath resolves ".." segments, and the added trailing separator stops a sibling
            // such as C:\exp2 from matching the root C:\exp; case is ignored.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A missing path returns without changes, and a file still in Created state gets storage
        /// first. The file is copied, overwriting, under the RootPath setting plus its relative
        /// folder unless it already sits there. Either way the storage records its name and folder,
        /// and the file becomes finished and processed.
        /// </summary>
        public static void ImportCourseFileDataFromSingleFile(CourseFileData file, string path)
        {
            FileInfo fileForImport = new FileInfo(path);
            if (!fileForImport.Exists) return;

            if (file.RunState == RunningStatue.Created)
            {
                CourseFileDataManager.ApplyNewStorage(ref file.Storage);
            }
            string rPath = Manager.GetRelativePath(file);
            string root = Path.Combine(Properties.Settings.Default.RootPath, rPath);
            string fullpath = Path.Combine(root, fileForImport.Name);
            if (fullpath.ToLower() != fileForImport.FullName.ToLower())
            {
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }
                fileForImport.CopyTo(fullpath, true);
            }
            file.Storage.FileName = fileForImport.Name;
            file.Storage.RootPath = rPath;
            file.RunState = RunningStatue.Finished;
            file.LifetimeStatue = LifetimePosition.DownloadProcessed;
            file.ReloadPathFromStorage();
        }
    }
}
