using System.Runtime.InteropServices;

namespace MailExport.Interfaces
{
    /// <summary>
    /// Late-bound COM clients call these members by DispId, so keep each number fixed when members
    /// change.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWindowsApplication
    {
        [DispId(1)]
        void InitializeClass(string exeName);

        [DispId(2)]
        bool AppRunning();

        [DispId(3)]
        bool LaunchApp(bool minimized);

        [DispId(4)]
        string Name { get; set; }

        [DispId(5)]
        string InstallPath { get; set; }
    }
}
