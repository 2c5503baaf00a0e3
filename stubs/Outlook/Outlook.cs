// Stand-in for Outlook's interop assembly (Microsoft.Office.Interop.Outlook), which is not served,
// for an Outlook that can't run here (Mono has no COM). Only the members that MailExport calls,
// declared as the interop assembly declares them: interfaces for Outlook's objects, which only
// Outlook creates, and its enums with their values.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olNoteItem = 5
    }

    public enum OlInspectorClose
    {
        olSave = 0
    }

    public enum OlMailRecipientType
    {
        olCC = 2
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    public enum OlDefaultFolders
    {
        olFolderNotes = 12
    }

    public interface Application
    {
        object CreateItem(OlItemType ItemType);
        NameSpace GetNamespace(string Type);
        NameSpace Session { get; }
    }

    public interface NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        void SendAndReceive(bool showProgressDialog);
        Accounts Accounts { get; }
    }

    public interface MAPIFolder
    {
        Items Items { get; }
    }

    public interface Items
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public interface _MailItem
    {
        string HTMLBody { get; set; }
        string Body { get; set; }
        string Subject { get; set; }
        string To { get; set; }
        Inspector GetInspector { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        Account SendUsingAccount { get; set; }
        void Close(OlInspectorClose SaveMode);
        void Save();
        void Send();
    }

    public interface MailItem : _MailItem
    {
    }

    public interface NoteItem
    {
        string Body { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        void Close(OlInspectorClose SaveMode);
    }

    public interface Inspector
    {
    }

    public interface Recipients
    {
        Recipient Add(string Name);
    }

    public interface Recipient
    {
        int Type { get; set; }
    }

    public interface Attachments
    {
        Attachment Add(object Source, object Type, object Position, object DisplayName);
    }

    public interface Attachment
    {
    }

    public interface Accounts : IEnumerable
    {
    }

    public interface Account
    {
        string SmtpAddress { get; }
    }
}
