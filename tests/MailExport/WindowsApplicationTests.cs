using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MailExport;
using Microsoft.Win32;
using Xunit;

namespace Tests.MailExport
{
    /// <summary>
    /// App Paths entries go into Mono's HKEY_LOCAL_MACHINE; each test removes what it adds.
    /// </summary>
    public class WindowsApplicationTests : IDisposable
    {
        private const string AppPaths = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        private string _registered;

        public WindowsApplicationTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            if (_registered != null)
            {
                Registry.LocalMachine.DeleteSubKeyTree(AppPaths + _registered + ".EXE", false);
            }
            Directory.Delete(_folder, true);
        }

        private WindowsApplication Register(string name)
        {
            _registered = name;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPaths + name + ".EXE"))
            {
                key.SetValue("Path", _folder);
            }
            WindowsApplication app = new WindowsApplication();
            app.InitializeClass(name);
            return app;
        }

        [Fact]
        public void FindsAProgramThroughAppPathsAndStartsIt()
        {
            string exe = _folder + "ztool.exe";
            File.WriteAllText(exe, "#!/bin/sh\ntouch \"$0.ran\"\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();

            WindowsApplication app = Register("ztool");

            Assert.Equal(_folder, app.InstallPath);
            Assert.False(app.AppRunning());
            Assert.True(app.LaunchApp(false));
            for (int i = 0; i < 50 && !File.Exists(exe + ".ran"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(exe + ".ran"));
        }

        [Fact]
        public void AppRunningFindsARunningProcessByName()
        {
            Assert.True(Register(Process.GetCurrentProcess().ProcessName).AppRunning());
        }

        [Fact]
        public void AProgramWithoutAnAppPathsEntryIsNotFound()
        {
            NullReferenceException e = Assert.Throws<NullReferenceException>(() => new WindowsApplication().InitializeClass("znotthere"));
            Assert.Equal("The application znotthere.exe could not be found", e.Message);
        }

        [Fact]
        public void LaunchAppIsFalseWhenTheProgramIsAbsent()
        {
            Assert.False(Register("zgone").LaunchApp(false));
        }
    }
}
