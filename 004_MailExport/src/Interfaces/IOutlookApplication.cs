using System.Collections;
using System.Runtime.InteropServices;

namespace MailExport.Interfaces
{
    /// <summary>
    /// Late-bound COM clients call these members by DispId, so keep each number fixed when members
    /// change.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOutlookApplication
    {
        [DispId(1)]
        void SendTestMessage(string toAddress, bool includeSignature = false);

        [DispId(2)]
        void SendTableMessage(string toAddress, string subject, string messageText, string htmlTable, bool saveOnly, bool includeSignature = false);

        [DispId(3)]
        void SendSingleMessage(string subject, string message, string toAddress, bool saveOnly, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false);

        [DispId(4)]
        void SendHTMLMessage(string subject, string message, string toAddress, bool saveOnly, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false);

        [DispId(5)]
        void SendHTMLMessageFrom(string subject, string message, string toAddress, bool saveOnly, string fromAddress, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false);

        [DispId(6)]
        void SendAllMessages(string fileInfoPath, bool saveOnly, bool generateReport, string reportHeader, Hashtable globalAttachments = null, bool includeSignature = false);

        [DispId(7)]
        void SendAndReceive(bool forceDialogDisplay);

        [DispId(8)]
        string Error { get; set; }

        [DispId(9)]
        void CreateNote(string noteText, int left, int top);

        [DispId(10)]
        object ReturnAllNotes();
    }
}
