/*
 * Declares a COM IDispatch interface whose fixed DispIds let late-bound clients call its three
 * methods by number.
 */
using System.Runtime.InteropServices;

namespace ZalneVo.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOIComHelper
    {
        [DispId(1)]
        bool InitializeOI(int appID, string zalvoviaPath, string pastelPath);

        [DispId(2)]
        bool AutoAllocateBooking(int bookingNum, int transactionId = 0);

        [DispId(3)]
        string GetLastError();
    }
}
