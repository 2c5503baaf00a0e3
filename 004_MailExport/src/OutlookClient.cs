/*
 * Sends Outlook mail through COM automation. The constructor finds Outlook's install folder,
 * starts Outlook if it is not running, and creates the Application object that the send, note and
 * sync methods use. Each send method first filters the To list through GetValidToAddressList and
 * does nothing when no address survives. Otherwise it creates a mail item, builds an HTML body
 * with FormatBodyText, optionally appends the item's own HTMLBody via GetDefaultSignature, adds CC
 * recipients and attachments, and then either sends or only saves the item. SendAllMessages drives
 * the same steps from an XML description file, keeps one ReportLine per entry on the instance, and
 * can render those lines as an HTML report.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using MailExport.General;
using MailExport.Interfaces;
using Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace MailExport
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// class only through the interfaces it implements, such as IOutlookApplication.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class OutlookClient : WindowsApplication, IOutlookApplication
    {
        /// <summary>
        /// Body text used by SendAllMessages when an entry's BodyMessage attribute is empty; it is
        /// passed through FormatBodyText like any other body.
        /// </summary>
        private const string defaultBody = "Please find your monthly statement attached to this automated email";
        /// <summary>
        /// Heading used by GenerateExportReport when the report header passed in is exactly "".
        /// </summary>
        private const string defaultRptHeading = "Monthly Statement Report";
        /// <summary>
        /// Subject used by SendAllMessages when an entry's Subject attribute is empty.
        /// </summary>
        private const string defaultSubject = "Monthly Statement";
        /// <summary>
        /// Used by GetValidToAddressList. It is assigned only alongside _objOutlook, so after a
        /// COMException in the constructor both fields stay null.
        /// </summary>
        private readonly EmailAddressValidator _emailAddressValidator;
        /// <summary>
        /// Outlook Application object created in the constructor; every send, note and sync method
        /// creates its items through it.
        /// </summary>
        private readonly Application _objOutlook;
        /// <summary>
        /// Set only inside SendAndReceive, then released and nulled there after a successful call.
        /// </summary>
        private NameSpace _objOutlookNs;
        /// <summary>
        /// Filled by SendAllMessages with one line per XML entry and read by GenerateExportReport.
        /// Nothing in the shown methods clears it, so lines from earlier SendAllMessages calls on
        /// the same instance appear in later reports.
        /// </summary>
        private readonly List<ReportLine> _objReportLines = new List<ReportLine>(); 
        /// <summary>
        /// Backing store for Error.
        /// </summary>
        private string _errorMessage;

        #region Constructors

        /// <summary>
        /// An empty install path throws NullReferenceException. If Outlook is already running, the
        /// COM object is created directly and a COMException is turned into an Error message,
        /// leaving _objOutlook null. If Outlook is not running, it is launched minimized first and
        /// the COM object is created afterwards.
        /// </summary>
        public OutlookClient()
        {
            // Must be set before GetInstallPath and AppRunning, which both read Name. "outlook"
            // serves as the process name and as the base of the "outlook.EXE" registry key and the
            // "outlook.exe" file search.
            Name = "outlook";
            InstallPath = GetInstallPath();
            if (InstallPath.Length > 0)
            {
                if (AppRunning())
                {
                    try
                    {
                        // Creates the COM class registered under this CLSID and casts the instance
                        // to the interop Application interface.
                        Type tOutlook = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
                        _objOutlook = (Application)Activator.CreateInstance(tOutlook);
                        
                        _emailAddressValidator = new EmailAddressValidator();
                    }
                    catch (COMException comEx)
                    {
                        // Only the message is kept and the constructor returns normally, so Error
                        // must be checked before the instance is used.
                        Error = "Error communicating to Microsoft Outlook. It appears that Outlook is running at the incorrect user level. Either restart Microsoft Outlook as Administrator or close Microsoft Outlook completely and try the operation again.";
                        Console.WriteLine(comEx.Message);
                    }
                }
                else
                {
                    // Starts outlook.exe minimized and waits until it is idle for input. The
                    // boolean LaunchApp returns is not checked here.
                    LaunchApp(true);

                    Type tOutlook = Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
                    _objOutlook = (Application)Activator.CreateInstance(tOutlook);
                    _emailAddressValidator = new EmailAddressValidator();

                    // Pauses three seconds after the COM object is created, before any other
                    // method can run on the freshly started Outlook.
                    Thread.Sleep(3000);
                }
            }
            else
            {
                // Raised when neither the registry nor the Program Files search located the
                // executable.
                throw new NullReferenceException("Cannot find the specified application");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the item's current HTMLBody, which callers append after their own text, so
        /// whatever a new item already contains ends up below the message. When the body contains
        /// the text/plain conversion marker, the item's inspector is requested and HTMLBody is read
        /// again, and that second read is what gets returned.
        /// </summary>
        private string GetDefaultSignature(_MailItem objMessage)
        {
            string rtnSignature = objMessage.HTMLBody;
            if (rtnSignature.Contains("<!-- Converted from text/plain format -->"))
            {
                // The inspector object itself is not used further. Only the act of fetching it
                // comes before the re-read below.
                Inspector objInspector = objMessage.GetInspector;
                rtnSignature = objMessage.HTMLBody;
            }
            return rtnSignature;
        }
        
        private string GetValidToAddressList(string toAddress)
        {
            string[] recipientList = new string[1];

            string rtnRecipientList = "";
            if (toAddress.Contains(";"))
            {
                recipientList = toAddress.Split(';');
            }
            else
            {
                // A single address without ';' goes into the one-element array so the loop below
                // handles both cases the same way.
                recipientList[0] = toAddress;
            }

            for (int i = 0; i < recipientList.Length; i++)
            {
                if (recipientList[i] != null && (recipientList[i].Length > 0))
                {
                    if (_emailAddressValidator.ValidEmailAddress(recipientList[i].Trim()))
                    {
                        rtnRecipientList += recipientList[i].Trim() + ";";
                    }
                }
            }

            if (rtnRecipientList.Length > 0)
            {
                // Drops the separator appended after the last accepted address.
                if (rtnRecipientList.EndsWith(";"))
                {
                    rtnRecipientList = rtnRecipientList.Substring(0, rtnRecipientList.Length - 1);
                }
            }

            return rtnRecipientList;
        }

        /// <summary>
        /// Wraps plain text in a span and turns each CRLF into a line break: "Hi\r\nBye" becomes
        /// "&lt;span&gt;Hi&lt;br /&gt;Bye&lt;/span&gt;". A lone "\n" or "\r" is left as it is, and
        /// any markup inside bodyText reaches the HTML body as markup.
        /// </summary>
        private string FormatBodyText(string bodyText)
        {
            return "<span>" + bodyText.Replace("\r\n", "<br />") + "</span>";
        }

        #endregion

        #region IOutlookApplication members

        /// <summary>
        /// Sends a fixed test body to the validated addresses. It saves the item via Close(olSave)
        /// and then calls Send. Unlike the other send methods, there is no try/catch around Send,
        /// so a COM failure propagates to the caller.
        /// </summary>
        public void SendTestMessage(string toAddress, bool includeSignature = false)
        {
            string toList = GetValidToAddressList(toAddress);
            string bodyText = "<span>This is a test message sent from MailExport DLL</span>";
            if (toList.Length > 0)
            {
                var objMessage = (_MailItem)_objOutlook.CreateItem(OlItemType.olMailItem);
                if (includeSignature)
                {
                    bodyText += GetDefaultSignature(objMessage);
                }
                objMessage.HTMLBody = bodyText;
                objMessage.Subject = "Automated Test Message";
                objMessage.To = toList;
                objMessage.Close(OlInspectorClose.olSave);
                objMessage.Send();
                // FinalReleaseComObject drops the runtime wrapper's references to the item
                // immediately instead of waiting for garbage collection, so objMessage must not be
                // touched after this call.
                Marshal.FinalReleaseComObject(objMessage);
            }
        }

        /// <summary>
        /// Builds an HTML body from optional text and an HTML table fragment. Example: messageText
        /// "Hi" with htmlTable "&lt;table&gt;..&lt;/table&gt;" gives
        /// "&lt;span&gt;Hi&lt;/span&gt;&lt;br /&gt;&lt;br /&gt;&lt;table&gt;..&lt;/table&gt;",
        /// followed by the item's HTMLBody when includeSignature is set. With saveOnly the item is
        /// stored via Save instead of sent. messageText must not be null, while subject and
        /// htmlTable may be null or empty.
        /// </summary>
        public void SendTableMessage(string toAddress, string subject, string messageText, string htmlTable, bool saveOnly, bool includeSignature = false)
        {
            string toList = GetValidToAddressList(toAddress);
            string bodyText = "";
            if (toList.Length > 0)
            {
                if (messageText.Length > 0)
                {
                    bodyText = FormatBodyText(messageText);
                }

                var objMessage = (_MailItem)_objOutlook.CreateItem(OlItemType.olMailItem);
                objMessage.To = toList;
                // A null or empty subject leaves the item's Subject unset.
                if ((subject != "") && (subject != null))
                {
                    objMessage.Subject = subject;
                }

                if ((htmlTable != "") && (htmlTable != null))
                {
                    // The two breaks are added only when text precedes the table, so a body that
                    // holds only the table does not start with blank lines.
                    if (bodyText.Length > 0)
                    {
                        bodyText += "<br /><br />";
                    }

                    bodyText += htmlTable;
                }

                if (includeSignature)
                {
                    bodyText += GetDefaultSignature(objMessage);
                }

                objMessage.HTMLBody = bodyText;

                if (!saveOnly)
                {
                    try
                    {
                        objMessage.Send();
                    }
                    catch (COMException objExcept)
                    {
                        // A failed Send is recorded in Error and the item is still released below.
                        // Error keeps this message until another failure overwrites it.
                        Error = objExcept.Message;
                    }
                }
                else
                {
                    objMessage.Save();
                }
                Marshal.FinalReleaseComObject(objMessage);
            }
        }

        /// <summary>
        /// Sends a message with optional CC recipients and file attachments. Only the Hashtable
        /// values are used and the keys are ignored. Because Hashtable enumeration order is not
        /// defined, the order of CC recipients and attachments is not fixed either. Every value
        /// must be non-null, since ToString is called on it. message must not be null.
        /// </summary>
        public void SendSingleMessage(string subject, string message, string toAddress, bool saveOnly, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false)
        {
            string toList = GetValidToAddressList(toAddress);
            string bodyText = "";
            if (toList.Length > 0)
            {
                var objMessage = (_MailItem)_objOutlook.CreateItem(OlItemType.olMailItem);
                objMessage.To = toList;
                if (message.Length > 0)
                {
                    bodyText = FormatBodyText(message);
                }
                if (includeSignature)
                {
                    bodyText += GetDefaultSignature(objMessage);
                }

                objMessage.HTMLBody = bodyText;
                objMessage.Subject = subject;

                if (ccAddresses != null)
                {
                    foreach (DictionaryEntry ccEntry in ccAddresses)
                    {
                        // Empty values are skipped. Each non-empty value is passed to
                        // Recipients.Add as-is and is not checked by the address validator.
                        if (ccEntry.Value.ToString() != "")
                        {
                            Recipient recipientItem = objMessage.Recipients.Add(ccEntry.Value.ToString());
                            // Setting Type to olCC makes the added recipient a CC instead of
                            // keeping the type Recipients.Add assigns.
                            recipientItem.Type = (int)OlMailRecipientType.olCC;
                        }
                    }
                }

                if (attachments != null)
                {
                    foreach (DictionaryEntry p in attachments)
                    {
                        // Paths that are empty or do not exist on disk are skipped without any
                        // error.
                        if (p.Value.ToString() != "" && File.Exists(p.Value.ToString()))
                        {

                            // Position Body.Length + 1 places the attachment after the current
                            // plain-text body. The display name is the text after the last
                            // backslash, so "C:\docs\a.pdf" shows as "a.pdf".
                            objMessage.Attachments.Add(p.Value.ToString(),
                                                        OlAttachmentType.olByValue, objMessage.Body.Length + 1,
                                                        p.Value.ToString().Substring(
                                                        p.Value.ToString().LastIndexOf("\\") + 1));
                        }
                    }
                }

                // Saves the item before the send decision. With saveOnly set, this save is the
                // only step that persists the item.
                objMessage.Close(OlInspectorClose.olSave);
                if(!saveOnly) 
                {
                    try
                    {
                        objMessage.Send();
                    }
                    catch (COMException objOutException)
                    {
                        Error = objOutException.Message;
                    }
                    finally
                    {
                        // The finally block releases the item whether or not Send throws.
                        Marshal.FinalReleaseComObject(objMessage);
                    }
                }
                else
                {
                    Marshal.FinalReleaseComObject(objMessage);
                }
            }
        }

        /// <summary>
        /// Works like SendSingleMessage, except that each attachment's display name is its full
        /// path instead of only the file name.
        /// </summary>
        public void SendHTMLMessage(string subject, string message, string toAddress, bool saveOnly, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false)
        {
            string toList = GetValidToAddressList(toAddress);
            string bodyText = "";
            if (toList.Length > 0)
            {
                var objMessage = (_MailItem) _objOutlook.CreateItem(OlItemType.olMailItem);
                objMessage.To = toList;
                if (message.Length > 0)
                {
                    bodyText = FormatBodyText(message);
                }
                if (includeSignature)
                {
                    bodyText += GetDefaultSignature(objMessage);
                }

                objMessage.HTMLBody = bodyText;
                objMessage.Subject = subject;

                if (ccAddresses != null)
                {
                    foreach (DictionaryEntry ccEntry in ccAddresses)
                    {
                        if (ccEntry.Value.ToString() != "")
                        {
                            Recipient recipientItem = objMessage.Recipients.Add(ccEntry.Value.ToString());
                            recipientItem.Type = (int) OlMailRecipientType.olCC;
                        }
                    }
                }

                if (attachments != null)
                {
                    foreach (DictionaryEntry p in attachments)
                    {
                        if (p.Value.ToString() != "" && File.Exists(p.Value.ToString()))
                        {
                                objMessage.Attachments.Add(p.Value.ToString(),
                                                           OlAttachmentType.olByValue, objMessage.Body.Length + 1,
                                                           p.Value.ToString());
                        }
                    }
                }

                objMessage.Close(OlInspectorClose.olSave);
                if (!saveOnly)
                {
                    try
                    {
                        objMessage.Send();
                    }
                    catch (COMException objOutException)
                    {
                        Error = objOutException.Message;
                    }
                    finally
                    {
                        Marshal.FinalReleaseComObject(objMessage);
                    }
                }
                else
                {
                    Marshal.FinalReleaseComObject(objMessage);
                }
            }
        }

        /// <summary>
        /// Works like SendHTMLMessage, but also picks the sending account whose SMTP address equals
        /// fromAddress. If no account of the session matches, SendUsingAccount is not set and the
        /// item keeps whatever account Outlook assigns.
        /// </summary>
        public void SendHTMLMessageFrom(string subject, string message, string toAddress, bool saveOnly, string fromAddress, Hashtable ccAddresses = null, Hashtable attachments = null, bool includeSignature = false)
        {
            string toList = GetValidToAddressList(toAddress);
            string bodyText = "";
            if (toList.Length > 0)
            {
                var objMessage = (_MailItem)_objOutlook.CreateItem(OlItemType.olMailItem);
                objMessage.To = toList;
                if (message.Length > 0)
                {
                    bodyText = FormatBodyText(message);
                }
                if (includeSignature)
                {
                    bodyText += GetDefaultSignature(objMessage);
                }

                objMessage.HTMLBody = bodyText;
                objMessage.Subject = subject;

                foreach (Account objAccount in _objOutlook.Session.Accounts)
                {
                    if (objAccount.SmtpAddress == fromAddress)
                    {
                        objMessage.SendUsingAccount = objAccount;
                        // The first matching account wins.
                        break;
                    }
                }

                if (ccAddresses != null)
                {
                    foreach (DictionaryEntry ccEntry in ccAddresses)
                    {
                        if (ccEntry.Value.ToString() != "")
                        {
                            Recipient recipientItem = objMessage.Recipients.Add(ccEntry.Value.ToString());
                            recipientItem.Type = (int)OlMailRecipientType.olCC;
                        }
                    }
                }

                if (attachments != null)
                {
                    foreach (DictionaryEntry p in attachments)
                    {
                        if (p.Value.ToString() != "" && File.Exists(p.Value.ToString()))
                        {
                            objMessage.Attachments.Add(p.Value.ToString(),
                                                       OlAttachmentType.olByValue, objMessage.Body.Length + 1,
                                                       p.Value.ToString());
                        }
                    }
                }

                objMessage.Close(OlInspectorClose.olSave);
                if(!saveOnly) 
                {
                    try
                    {
                        objMessage.Send();
                    }
                    catch (COMException objOutException)
                    {
                        Error = objOutException.Message;
                    }
                    finally
                    {
                        Marshal.FinalReleaseComObject(objMessage);
                    }
                }
                else
                {
                    Marshal.FinalReleaseComObject(objMessage);
                }
            }
        }
        
        /// <summary>
        /// Sends one message per entry of an XML description file and records the outcome of each
        /// in _objReportLines. If the file does not exist, nothing happens and no report is made.
        /// Entries come from the second child of the root element, taking the children of that
        /// node's first child. Each entry must carry every attribute read below; a missing one
        /// makes Attributes[...] return null and the .Value access throws.
        /// </summary>
        public void SendAllMessages(string fileInfoPath, bool saveOnly, bool generateReport, string reportHeader, Hashtable globalAttachments = null, bool includeSignature = false)
        {
            // Keeps the folder part including its trailing backslash: "C:\out\info.xml" gives
            // "C:\out\", the base for FileName and SingleMsgAttachments. With no backslash,
            // LastIndexOf returns -1, +1 gives 0, and the base is "".
            string messageFilePath = fileInfoPath.Substring(0, fileInfoPath.LastIndexOf("\\") + 1);
            string defaultMessage = "";
            if (File.Exists(fileInfoPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileInfoPath);

                // ChildNodes.Item(1) counts every child node kind, so a comment placed before the
                // intended element changes which node is picked.
                XmlNode objStatementNode = doc.DocumentElement.ChildNodes.Item(1);
                XmlNodeList nListDays = objStatementNode.ChildNodes;
                if (nListDays[0] != null)
                {
                    nListDays = nListDays[0].ChildNodes;
                    foreach (XmlNode objHeaderNode in nListDays)
                    {
                        var objReportLine = new ReportLine();
                        string code = objHeaderNode.Attributes["RecipientCode"].Value;
                        objReportLine.Code = code;
                        string msgSubject = objHeaderNode.Attributes["Subject"].Value;
                        string msgBodyMessage = objHeaderNode.Attributes["BodyMessage"].Value;
                        string fullPdfDocPath = messageFilePath + objHeaderNode.Attributes["FileName"].Value;
                        string msgRecipients = objHeaderNode.Attributes["ToAddress"].Value;
                        // SingleMsgAttachments holds comma-separated file names relative to
                        // messageFilePath. An empty value splits into one empty string, so Length
                        // is never 0, and the per-name empty checks below are what skip it.
                        string[] msgAttachments = objHeaderNode.Attributes["SingleMsgAttachments"].Value.Split(',');
                        // Convert.ToBoolean accepts "True" and "False" in any letter case; other
                        // text throws FormatException.
                        bool documentRequired = Convert.ToBoolean(objHeaderNode.Attributes["MainDocRequired"].Value);
                        bool exportSucceeded = Convert.ToBoolean(objHeaderNode.Attributes["ExportSuccess"].Value);
                        string failureMessage = objHeaderNode.Attributes["FailureMessage"].Value;
                        bool mainDocExists = false;
                        bool anyAttachments = false;
                        bool mailOk = false;
                        defaultMessage = "";
                        string toList = GetValidToAddressList(msgRecipients);
                        if (toList.Length > 0)
                        {
                            // Main-document availability is taken from the ExportSuccess flag, and
                            // FailureMessage is recorded only when that flag is false.
                            if (exportSucceeded)
                            {
                                mainDocExists = true;
                                objReportLine.Exported = true;
                            }
                            else
                            {
                                mainDocExists = false;
                                objReportLine.Exported = false;
                                objReportLine.ExportErrorMessage = failureMessage;
                            }

                            if (msgAttachments.Length > 0)
                            {
                                // Stops at the first listed attachment that exists on disk. This
                                // loop only decides whether the entry has something to send.
                                for (int i = 0; i < msgAttachments.Length; i++)
                                {
                                    if (msgAttachments[i].Length > 0)
                                    {
                                        if (File.Exists(messageFilePath + msgAttachments[i]))
                                        {
                                            anyAttachments = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                anyAttachments = false;
                            }

                            // A required main document means the mail is sent only when it was
                            // exported. Otherwise the mail is sent when the export succeeded or at
                            // least one attachment exists. Example: MainDocRequired false,
                            // ExportSuccess false, attachments "a.pdf,b.pdf" with only b.pdf on
                            // disk gives mailOk true, and the mail carries just b.pdf. The
                            // non-short-circuit & and | evaluate both bool operands and give the
                            // same result.
                            if ((documentRequired) & (mainDocExists))
                            {
                                mailOk = true;
                            }
                            else if ((!documentRequired) && (anyAttachments | mainDocExists))
                            {
                                mailOk = true;
                            }

                            if (mailOk)
                            {
                                var objMessage = (MailItem) _objOutlook.CreateItem(OlItemType.olMailItem);
                                objMessage.To = toList;
                                if (msgSubject != "")
                                {
                                    objMessage.Subject = msgSubject;
                                }
                                else
                                {
                                    objMessage.Subject = defaultSubject;
                                }

                                if (msgBodyMessage != "")
                                {
                                    // defaultMessage was reset for this entry above, so one
                                    // entry's body never carries over into the next.
                                    defaultMessage = FormatBodyText(msgBodyMessage);
                                }
                                else
                                {
                                    defaultMessage = FormatBodyText(defaultBody);
                                }

                                if (includeSignature)
                                {
                                    defaultMessage += GetDefaultSignature(objMessage);
                                }

                                objMessage.HTMLBody = defaultMessage;

                                if (mainDocExists)
                                {
                                    // The main document is attached under its FileName attribute
                                    // as display name.
                                    objMessage.Attachments.Add(fullPdfDocPath,
                                                               OlAttachmentType.olByValue, objMessage.Body.Length + 1,
                                                               objHeaderNode.Attributes["FileName"].Value);
                                }

                                // Unlike the earlier check, this loop attaches every listed file
                                // that exists, checking each one again.
                                if (msgAttachments.Length > 0)
                                {
                                    for (int i = 0; i < msgAttachments.Length; i++)
                                    {
                                        if (msgAttachments[i].Length > 0)
                                        {
                                            if (File.Exists(messageFilePath + msgAttachments[i]))
                                            {
                                                objMessage.Attachments.Add(messageFilePath + msgAttachments[i],
                                                                           OlAttachmentType.olByValue,
                                                                           objMessage.Body.Length + 1, msgAttachments[i]);
                                            }
                                        }
                                    }
                                }
                                // Global attachments are added to every entry's mail with the full
                                // path as display name. Null values are skipped, as are paths
                                // missing on disk.
                                if (globalAttachments != null)
                                {
                                    foreach (DictionaryEntry p in globalAttachments)
                                    {
                                        if (p.Value != null)
                                        {
                                            if (File.Exists(p.Value.ToString()))
                                            {
                                                objMessage.Attachments.Add(p.Value.ToString(),
                                                                           OlAttachmentType.olByValue,
                                                                           objMessage.Body.Length + 1,
                                                                           p.Value.ToString());
                                            }
                                        }
                                    }
                                }
                                objMessage.Close(OlInspectorClose.olSave);

                                
                                // A Send failure is shown on this entry's report line, and the
                                // loop goes on to the next entry.
                                if (!saveOnly)
                                {
                                    try
                                    {
                                        objMessage.Send();
                                        // Mailed is set only after Send returns without an
                                        // exception.
                                        objReportLine.Mailed = true;
                                    }
                                    catch (COMException objOutException)
                                    {
                                        objReportLine.Mailed = false;
                                        objReportLine.MailErrorMessage = objOutException.Message;
                                    }
                                }
                                else
                                {
                                    // A save-only run counts as processed. Its non-empty message
                                    // later appears in the report's Email Description column.
                                    objReportLine.Mailed = true;
                                    objReportLine.MailErrorMessage = "Save Only Operation";
                                }

                                // The general catch keeps a failing release from stopping the rest
                                // of the batch.
                                try
                                {
                                    Marshal.FinalReleaseComObject(objMessage);
                                    objMessage = null;
                                }
                                catch
                                {
                                    Console.WriteLine("Bypass COM Final release, not a valid message object");
                                }
                            }
                            else
                            {
                                objReportLine.Mailed = false;
                                // The address list was valid, but neither the main document nor
                                // any attachment qualified under the rule above.
                                objReportLine.MailErrorMessage = "No Documents to email";
                            }
                        }
                        else
                        {
                            objReportLine.Mailed = false;
                            // No address passed validation. Exported keeps its default false and
                            // ExportErrorMessage stays null, so the report shows "No" for the
                            // export with an empty description.
                            objReportLine.MailErrorMessage = "Invalid Email Address";
                        }
                        // Every entry, whether sent or not, adds exactly one report line.
                        _objReportLines.Add(objReportLine);
                    }
                }
                // The report is built only after all entries are processed, and only when the
                // description file existed.
                if (generateReport)
                {
                    GenerateExportReport(reportHeader);
                }
            }
        }

        /// <summary>
        /// Runs Outlook's send/receive on the MAPI namespace, passing forceDialogDisplay straight
        /// through. It does nothing when _objOutlook is null after a failed constructor. A
        /// COMException is written to the console and not stored in Error.
        /// </summary>
        public void SendAndReceive(bool forceDialogDisplay)
        {
            if (_objOutlook != null)
            {
                _objOutlookNs = _objOutlook.GetNamespace("MAPI");
                try
                {
                    _objOutlookNs.SendAndReceive(forceDialogDisplay);
                    Marshal.FinalReleaseComObject(_objOutlookNs);
                    
                    // Clears the field so it does not keep a reference to the released wrapper.
                    _objOutlookNs = null;
                }
                catch (COMException objComEx)
                {
                    Console.WriteLine(objComEx.Message);
                }
            }
        }

        #endregion

        #region Public members 

        /// <summary>
        /// Holds the latest COM failure message from the constructor or a send method. Those
        /// methods only ever set it, so an old message remains after later successful calls until a
        /// caller clears it.
        /// </summary>
        public string Error
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the report lines as an HTML table to the temp folder and hands the file to the
        /// shell to open. It does nothing when there are no lines. The columns are code, exported
        /// yes/no, export error, mailed yes/no and mail message. Codes and messages are written
        /// without HTML encoding.
        /// </summary>
        private void GenerateExportReport(string reportHeader)
        {
            if (_objReportLines.Count > 0)
            {
                string tempPath = Path.GetTempPath();
                string theHeader = reportHeader;
                // Only an exact "" selects the default heading. A null header concatenates as
                // empty text.
                if (theHeader == "")
                {
                    theHeader = defaultRptHeading;
                }
                // The report file name is fixed, so each call overwrites the previous report.
                var reportFile = new StreamWriter(tempPath + "\\Temp.htm");
                reportFile.WriteLine("<html>");
                reportFile.WriteLine("<head><title>" + theHeader + " Export Report</title></head>");
                reportFile.WriteLine("<style type='text/css'> td, th {width:200px; text-align:center;}");
                reportFile.WriteLine("h1 {text-align:center;} table{margin-left:auto; margin-right:auto;}");
                reportFile.WriteLine(".failure {color:red;} .success {color:green;}");
                reportFile.WriteLine("</style>");
                reportFile.WriteLine("<body>");
                reportFile.WriteLine("<h1>" + theHeader + " Export Report</h1>");
                reportFile.WriteLine("<table border='1'>");
                reportFile.WriteLine("<tr><th>Code</th><th>Statement Exported</th><th>Export Description</th><th>Email Processed</th><th>Email Description</th></tr>");
                foreach (ReportLine objRptLine in _objReportLines)
                {
                    reportFile.WriteLine("<tr>");
                    reportFile.WriteLine("<td>" + objRptLine.Code + "</td>");
                    if (objRptLine.Exported)
                    {
                        reportFile.Write("<td><p class='success'>Yes</p></td>");
                        reportFile.Write("<td><p class='success'>-</td>");
                    }
                    else
                    {
                        reportFile.Write("<td><p class='failure'>No</p></td>");
                        reportFile.Write("<td>" + objRptLine.ExportErrorMessage + "</td>");
                    }
                    if (objRptLine.Mailed)
                    {
                        reportFile.Write("<td><p class='success'>Yes</p></td>");
                        // A mailed line with a message, such as "Save Only Operation", shows that
                        // text; otherwise it shows a dash.
                        if (!string.IsNullOrEmpty(objRptLine.MailErrorMessage))
                        {
                            reportFile.Write("<td>" + objRptLine.MailErrorMessage + "</td>");
                        }
                        else
                        {
                            reportFile.Write("<td><p class='success'>-</p></td>");
                        }
                    }
                    else
                    {
                        reportFile.Write("<td><p class='failure'>No</p></td>");
                        reportFile.Write("<td>" + objRptLine.MailErrorMessage + "</td>");
                    }
                    reportFile.WriteLine("</tr>");
                }
                reportFile.WriteLine("</table><br /><br />");
                reportFile.WriteLine("</body>");
                reportFile.WriteLine("</html>");
                reportFile.Close();
                // Process.Start with a file URL lets the shell open the report in its default
                // handler.
                System.Diagnostics.Process.Start("file://" + tempPath + "Temp.htm");
            }
        }
        #endregion


        /// <summary>
        /// Creates a note with the given text and position, saves it via Close(olSave), and
        /// releases the wrapper. A COMException during the release is only written to the console.
        /// </summary>
        public void CreateNote(string noteText, int left, int top)
        {
            var objNote = (NoteItem)_objOutlook.CreateItem(OlItemType.olNoteItem);
            objNote.Body = noteText;
            objNote.Left = left;
            objNote.Top = top;
            objNote.Close(OlInspectorClose.olSave);

            try
            {
                Marshal.FinalReleaseComObject(objNote);
            }
            catch(COMException objComEx)
            {
                Console.WriteLine(objComEx.Message);
            }
        }

        /// <summary>
        /// Returns the default Notes folder's items as a List&lt;NoteItem&gt; typed as object.
        /// </summary>
        public object ReturnAllNotes()
        {
            return new OutlookNotes(_objOutlook).GetAllNotes();
        }

        /// <summary>
        /// One report row per XML entry. Because it is a struct, unset fields default to false and
        /// null, which the report renders as "No" and empty text.
        /// </summary>
        private struct ReportLine
        {
            public string Code;
            public bool Exported;
            public string ExportErrorMessage;
            public bool Mailed;
            public string MailErrorMessage;
        }
    }
}
