/*
 * Locates, detects and starts a Windows program by its executable base name. Name must be set
 * before GetInstallPath, which reads the registry's App Paths key and falls back to searching
 * Program Files folders on fixed drives. The folder it returns is stored in InstallPath, which
 * LaunchApp combines with Name + ".exe". AppRunning matches running processes by Name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using MailExport.Interfaces;

namespace MailExport
{
    [ClassInterface(ClassInterfaceType.None)]
    public class WindowsApplication : IWindowsApplication
    {
        #region Constructors
        public WindowsApplication()
        {
        }

        /// <summary>
        /// Throws NullReferenceException when neither the registry nor the disk search finds the
        /// executable.
        /// </summary>
        public WindowsApplication(string exeName)
        {
            Name = exeName;
            InstallPath = GetInstallPath();
            if (InstallPath == "")
            {
                throw new NullReferenceException("The application " + exeName + ".exe could not be found");
            }

        }
        #endregion

        #region Methods
        /// <summary>
        /// Does the same work as the string constructor, for instances created with the
        /// parameterless constructor.
        /// </summary>
        public void InitializeClass(string exeName)
        {
            Name = exeName;
            InstallPath = GetInstallPath();
            if (InstallPath == "")
            {
                throw new NullReferenceException("The application " + exeName + ".exe could not be found");
            }
        }

        /// <summary>
        /// Returns the folder holding the executable, or "" when it is not found. It first reads
        /// the "Path" value of HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\App
        /// Paths\&lt;name&gt;.EXE. Failing that, it searches each ready fixed drive: Program Files
        /// recursively, then Program Files (x86) only if nothing was found. The first drive with a
        /// match wins, e.g. "C:\Program Files\App\app.exe" gives "C:\Program Files\App\".
        /// </summary>
        protected string GetInstallPath()
        {
            string objPath = "";
            string rootPath;

            RegistryKey objApp;
            objApp = Registry.LocalMachine.OpenSubKey(windowsSoftware + "\\App Paths\\" + _name + ".EXE");
            if (objApp != null)
            {
                // A missing Path value yields "", so a key without it falls through to the disk
                // search.
                objPath = objApp.GetValue("Path", "").ToString();
                objApp.Close();
            }

            if (objPath == "")
            {
                string[] foundFiles = new string[0];
                DriveInfo[] objDrives = DriveInfo.GetDrives();
                foreach (DriveInfo p in objDrives)
                {
                    if (p.IsReady && p.DriveType==DriveType.Fixed)
                    {
                        if (Directory.Exists(p.RootDirectory + @"Program Files\"))
                        {
                            rootPath = p.RootDirectory + @"Program Files\";
                            foundFiles = FindFiles(rootPath, _name + ".exe");
                            // Program Files (x86) is searched only on drives that also have a
                            // Program Files folder.
                            if (foundFiles.Length == 0 && Directory.Exists(p.RootDirectory + @"Program Files (x86)\"))
                            {
                                rootPath = p.RootDirectory + @"Program Files (x86)\";
                                foundFiles = FindFiles(rootPath, _name + ".exe");
                            }
                        }
                        if (foundFiles.Length != 0)
                        {
                            objPath = foundFiles[0];
                            // Keeps the trailing backslash so that InstallPath + name + ".exe"
                            // forms the full file path.
                            objPath = objPath.Substring(0, objPath.LastIndexOf("\\") + 1);
                            break;
                        }
                    }
                }
            }
            return objPath;
        }

        /// <summary>
        /// Searches the folder and all its subfolders, skipping any folder the user cannot read.
        /// </summary>
        private static string[] FindFiles(string folder, string searchPattern)
        {
            var files = new List<string>();
            try
            {
                // Matches in the current folder are listed before those of any subfolder. If
                // GetDirectories throws, the files already found here are kept.
                files.AddRange(Directory.GetFiles(folder, searchPattern));
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    files.AddRange(FindFiles(subFolder, searchPattern));
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            return files.ToArray();
        }

        public bool AppRunning()
        {
            // Matches by process name without extension, e.g. "outlook". Any running instance
            // counts, whatever its path.
            Process[] processes = Process.GetProcessesByName(Name);
            if (processes.Length != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false, without starting anything, when InstallPath is empty or null or the
        /// executable is not at InstallPath + name + ".exe". When minimized, it waits until the new
        /// process is idle for input before returning. Otherwise it returns as soon as the process
        /// is started.
        /// </summary>
        public virtual bool LaunchApp(bool minimized)
        {
            var objStartInfo = new ProcessStartInfo();
            if ((InstallPath != "") && (InstallPath != null) && (File.Exists(InstallPath + _name + ".exe")))
            {
               objStartInfo.FileName = InstallPath + _name + ".exe";
               if (minimized)
               {
                   objStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                   Process objProcess = Process.Start(objStartInfo);
                   if (objProcess != null)
                   {
                       objProcess.WaitForInputIdle();
                   }
               }
               else
               {
                    Process.Start(objStartInfo);
               }
                return true;
            }
            return false;
        }

        #endregion

        #region Public members
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string InstallPath
        {
            get { return _installPath; }
            set { _installPath = value; }
        }
        #endregion

        #region Private members

        private const string windowsSoftware = @"SOFTWARE\Microsoft\Windows\CurrentVersion";
        private string _installPath;
        private string _name;

        #endregion
    }
}
