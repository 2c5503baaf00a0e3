/*
 * Late-bound COM contract for AuthProvider. Because that class declares no class interface, COM
 * clients see only these four members, each under a fixed dispatch ID.
 */
using System.Runtime.InteropServices;

namespace PelvaLor.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAuthProvider
    {
        [DispId(1)]
        void Initialize(int app, string pid, string authPass);

        [DispId(2)]
        bool UpgradeApplication();

        [DispId(3)]
        bool Professional();

        [DispId(4)]
        void RemoveRegistrationInfo(string reason);
    }
}
