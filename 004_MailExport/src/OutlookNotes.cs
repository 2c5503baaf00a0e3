/*
 * Reads every item in the default Notes folder of the Outlook Application passed to the
 * constructor and returns them as a list of NoteItem. The namespace and folder wrappers are
 * released afterwards, while the returned note items are left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;


namespace MailExport
{
    class OutlookNotes
    {
        private Application objOutlookRef;

        public OutlookNotes(Application objOutlook)
        {
            objOutlookRef = objOutlook;
        }

        public List<NoteItem> GetAllNotes()
        {
            NameSpace objNs = objOutlookRef.GetNamespace("MAPI");
            MAPIFolder objFolder = objNs.GetDefaultFolder(OlDefaultFolders.olFolderNotes);

            List<NoteItem> objRtnList = new List<NoteItem>();
            for (int i = 0; i < objFolder.Items.Count; i++)
            {
                // Outlook collections are 1-based, so i + 1 walks indexes 1..Count. An item that
                // is not a note would fail the cast with InvalidCastException.
                objRtnList.Add((NoteItem)objFolder.Items[i + 1]);
            }

            try
            {
                // Releasing the namespace and folder does not affect the note items already copied
                // into the list.
                Marshal.FinalReleaseComObject(objNs);
                Marshal.FinalReleaseComObject(objFolder);
            }
            catch (COMException objComEx)
            {
                Console.WriteLine(objComEx.Message);
            }
            finally
            {
                objNs = null;
                objFolder = null;
            }
            
            return objRtnList;
        }

        ~OutlookNotes()
        {
            objOutlookRef = null;
        }

    }
}
