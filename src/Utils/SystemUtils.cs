/*
 * Process and platform queries: an operating system version test, a working-set trim that can
 * first force a garbage collection, and a scan of the Windows .NET Framework folder for installed
 * versions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Daldevel.Utils
{
    public static class SystemUtils
    {
        public static bool IsWindowsXPOrGreater()
        {
            // Version 5.0 fails, while 5.1 and anything with a higher major number pass.
            return Environment.OSVersion.Version.Major > 5 || (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor > 0);
        }
        
        /// <summary>
        /// Force the current process to release unused allocated memory
        /// </summary>
        /// <param name="aCollectMemory">Collect memory before releasing it</param>
        public static void FlushMemory(bool aCollectMemory)
        {
            if (aCollectMemory)
            {
                GC.Collect();
                // Waiting for finalizers after the collection lets finalized objects release
                // memory before the trim.
                GC.WaitForPendingFinalizers();
            }

            // Only does not exist in Mono for now...
            // http://www.mono-project.com/Compatibility
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                using (Process lProcess = Process.GetCurrentProcess())
                {
                    NativeMethods.SetProcessWorkingSetSize(lProcess.Handle, -1, -1);
                }
            }
        }

        public static string[] GetInstalledFrameworkVersions()
        {
            string dir = Environment.GetEnvironmentVariable("windir");
            string netDir = dir + "\\Microsoft.NET\\Framework\\";
            DirectoryInfo dirNetFramework = new DirectoryInfo(netDir);
            DirectoryInfo[] frameworkDirs = dirNetFramework.GetDirectories();

            List<string> versions = new List<string>();
            foreach (DirectoryInfo dirFramework in frameworkDirs)
            {
                FileInfo[] regIisFiles = dirFramework.GetFiles("aspnet_regiis.exe");
                // A subfolder counts as a version only when it holds aspnet_regiis.exe, and its
                // folder name is returned; a missing Framework folder makes GetDirectories throw.
                if (regIisFiles != null && regIisFiles.Length == 1)
                    versions.Add(dirFramework.Name);
            }
            return versions.ToArray();
        }
    }
}
