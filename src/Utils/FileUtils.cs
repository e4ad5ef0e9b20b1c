/*
 * Static file system helpers: a directory cleaner with name filters that calls itself for each
 * child folder, and checks for non-empty and read-only files. It also has a relative path builder
 * that compares path segments ignoring case; its one-argument form resolves against the current
 * directory.
 */
using System;
using System.IO;
using System.Text;

namespace Daldevel.Utils
{
    public static class FileUtils
    {
        /// <summary>
        /// Returns true on success or when nothing exists at aPath. A failing file delete returns
        /// false, or rethrows when aThrowError is set, and leaves the remaining files and folders
        /// in place.
        /// </summary>
        public static bool DeleteDirectory(string aPath, bool aDeleteStartingDirectory, bool aRecursive, bool aDeleteSubDirectories, bool aThrowError, string[] aExcludingFiles, string[] aIncludingFiles)
        {
            if (!(File.Exists(aPath) || Directory.Exists(aPath)))
            {
                return true;
            }

            string[] lChildFileList = Directory.GetFiles(aPath);

            foreach (string lFileName in lChildFileList)
            {
                try
                {
                    // Attributes are reset to Archive, which clears read-only, and the file is
                    // deleted, unless both lists are non-empty and the name is excluded and not
                    // included.
                    if (aExcludingFiles == null || aIncludingFiles == null || aExcludingFiles.Length == 0 || aIncludingFiles.Length == 0 || (Array.IndexOf(aExcludingFiles, Path.GetFileName(lFileName)) < 0) || (Array.IndexOf(aIncludingFiles, Path.GetFileName(lFileName)) > -1))
                    {
                        File.SetAttributes(lFileName, FileAttributes.Archive);
                        File.Delete(lFileName);
                    }
                }
                catch (Exception)
                {
                    if (aThrowError)
                    {
                        throw;
                    }
                    return false;
                }
            }

            string[] lFolderList = Directory.GetDirectories(aPath);

            // aRecursive only decides whether this level descends; without it, child folders are
            // left untouched.
            if (aRecursive)
            {
                foreach (string lFolderPath in lFolderList)
                {
                    if (Directory.Exists(lFolderPath))
                    {
                        // A child folder is removed only when aDeleteSubDirectories is set, and
                        // deeper levels always recurse. A child that fails makes this call fail.
                        if (!DeleteDirectory(lFolderPath, aDeleteSubDirectories, true, aDeleteSubDirectories, aThrowError, aExcludingFiles, aIncludingFiles))
                        {
                            return false;
                        }
                    }
                }
            }

            if (aDeleteStartingDirectory)
            {
                // This call sits outside any try block and deletes only an empty folder, so kept
                // files or folders make it throw whatever aThrowError says.
                Directory.Delete(aPath);
            }

            return true;
        }

        public static bool FileIsValid(string aFileName)
        {
            if (!File.Exists(aFileName))
            {
                return false;
            }

            // An existing file of zero bytes counts as not valid.
            return (new FileInfo(aFileName).Length > 0);
        }

        public static bool FileIsReadOnly(string aFileName)
        {
            return new FileInfo(aFileName).IsReadOnly;
        }

        public static string GetRelativePath(string aFilePath)
        {
            return GetRelativePath(Directory.GetCurrentDirectory(), aFilePath);
        }

        public static string GetRelativePath(string aRootPath, string aFilePath)
        {
            if (aRootPath == null)
            {
                aRootPath = "";
            }

            if (String.IsNullOrEmpty(aFilePath))
            {
                return aFilePath;
            }

            // Repair input
            string lRootPath = Path.GetFullPath(aRootPath).Trim(Path.DirectorySeparatorChar);
            string[] lRootParts = lRootPath.Split(Path.DirectorySeparatorChar);
            // Trimming separators lets "C:\a\" and "C:\a" split into the same segments.
            string lFilePath = Path.GetFullPath(aFilePath).Trim(Path.DirectorySeparatorChar);
            string[] lFileParts = lFilePath.Split(Path.DirectorySeparatorChar);

            int lCommonCount = 0;
            for (int i = 0; i < Math.Min(lRootParts.Length, lFileParts.Length); i++)
            {
                if (!lRootParts[i].Equals(lFileParts[i], StringComparison.InvariantCultureIgnoreCase))
                {
                    break;
                }

                lCommonCount++;
            }

            // No shared segment, such as paths on different drives, leaves the file path as given.
            if (lCommonCount == 0)
            {
                return aFilePath;
            }

            StringBuilder lBuf = new StringBuilder();

            // One ".." is added per root segment past the common ones: root "C:\a\b" and file
            // "C:\a\c\d.txt" share two segments, giving ".." and then "..\c\d.txt".
            for (int i = lCommonCount; i < lRootParts.Length; i++)
            {
                if (i > lCommonCount)
                {
                    lBuf.Append(Path.DirectorySeparatorChar);
                }

                lBuf.Append("..");
            }

            // When the root itself is the common part, the result starts with ".", so "C:\a" and
            // "C:\a\x.txt" give ".\x.txt".
            if (lBuf.Length == 0)
            {
                lBuf.Append(".");
            }

            for (int i = lCommonCount; i < lFileParts.Length; i++)
            {
                lBuf.Append(Path.DirectorySeparatorChar);
                lBuf.Append(lFileParts[i]);
            }

            return lBuf.ToString();
        }

        [Obsolete("Uses Path.Combine")]
        public static string IncludeTraillingSlash(string aPath)
        {
            // Null or empty input becomes a lone backslash, and only a backslash counts as a
            // trailing separator.
            if (aPath == null || aPath.Length == 0)
            {
                return @"\";
            }

            if (aPath.EndsWith(@"\"))
            {
                return aPath;
            }

            return aPath + @"\";
        }
    }
}
