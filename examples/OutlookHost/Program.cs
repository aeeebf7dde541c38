/*
 * Parses the command line into one of five commands, fills the matching add-in object's properties
 * from the arguments, and hands one of its processing methods to Run. An optional leading --config
 * pair replaces the default configuration path before the command is read. That path is passed to
 * every add-in object through CLientDllPath. Run calls the method and then pumps Windows Forms
 * messages on this thread until no visible form is left, so Save and Connect read results from
 * their objects only after every add-in window has closed. Main prints the usage text and returns
 * 2 on any argument mismatch, and returns 0 otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WrenchoutLookAddIn;

namespace WrenchOutlookHost
{
    /// <summary>
    /// Does what Outlook's add-in module does when the user clicks a Wrench menu item: creates the add-in's entry
    /// class, sets its properties, calls it, keeps the add-in's windows running until they are closed, and prints
    /// what comes back.
    /// </summary>
    static class Program
    {
        #region Usage
        const string sUsage = @"Usage: WrenchOutlookHost [--config WrenchConfig.xml] COMMAND
  open MAIL_ID Document|Task|Transmittal|Auto   open the Wrench object a mail belongs to (Auto: type looked up)
  status DOCUMENT_ID                             open a document saved from Outlook
  save MAIL_FILE incoming|outgoing [PARENT_DOCUMENT_ID]
                                                 save and send a mail into Wrench (as a reply to the parent)
  attach FILE [FILE ...]                         add mail attachments to Wrench
  connect                                        connect to the Wrench server";
        #endregion

        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment for COM-based
        /// features such as common dialogs, the clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static int Main(string[] saArgs)
        {
            // The default is resolved against the executable's folder rather than the current
            // directory, so it is found wherever the host is started from.
            string sConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WrenchConfig.xml");
            int iMailID;
            // --config is recognised only as the first two arguments, and the pair is dropped so
            // that the command moves to index 0; for example "--config c.xml connect" becomes
            // "connect".
            if (saArgs.Length >= 2 && saArgs[0] == "--config")
            {
                sConfig = Path.GetFullPath(saArgs[1]);
                saArgs = saArgs.Skip(2).ToArray();
            }
            // With no arguments left the command is empty, matches no branch and ends in the usage
            // text.
            string sCommand = saArgs.Length > 0 ? saArgs[0] : string.Empty;

            // Every branch checks the exact argument count and form. TryParse rejects a
            // non-integer mail id, and the object name must equal one of the four words exactly,
            // case included.
            if (sCommand == "open" && saArgs.Length == 3 && int.TryParse(saArgs[1], out iMailID) && new[] { "Document", "Task", "Transmittal", "Auto" }.Contains(saArgs[2]))
                Open(sConfig, iMailID, saArgs[2]);
            else if (sCommand == "status" && saArgs.Length == 2 && int.TryParse(saArgs[1], out iMailID))
                Run(new cGotoObject { CLientDllPath = sConfig, MailID = iMailID, Status = true }.ProcessOpenWithWrench);
            else if (sCommand == "save" && (saArgs.Length == 3 || saArgs.Length == 4) && (saArgs[2] == "incoming" || saArgs[2] == "outgoing") && File.Exists(saArgs[1]))
                Save(sConfig, Path.GetFullPath(saArgs[1]), saArgs[2] == "incoming", saArgs.Length == 4 ? saArgs[3] : string.Empty);
            else if (sCommand == "attach" && saArgs.Length >= 2 && saArgs.Skip(1).All(File.Exists))
                Run(new cAddAttachments { CLientDllPath = sConfig, ClickedMenuItem = 0, AttachmentSavedPaths = saArgs.Skip(1).Select(Path.GetFullPath).ToArray() }.ProcessMenuClick);
            else if (sCommand == "connect" && saArgs.Length == 1)
                Connect(sConfig);
            else
            {
                Console.Error.WriteLine(sUsage);
                // Exit code 2 separates a usage error from 0. Exceptions thrown by the add-in are
                // not caught here.
                return 2;
            }
            return 0;
        }

        #region Commands
        static void Open(string sConfig, int iMailID, string sObject)
        {
            cGotoObject oGoto = new cGotoObject { CLientDllPath = sConfig, MailID = iMailID, iObjectType = -1 };
            if (sObject == "Auto")
                Run(oGoto.ProcessOpenWithWrench);
            else
            {
                // Only Document, Task or Transmittal reach this line. Enum.Parse throws
                // ArgumentException if the name is not a member of MenuItems.
                oGoto.ClickedMenuItem = (int)Enum.Parse(typeof(cGotoObject.MenuItems), sObject);
                // The lambda supplies the false argument because Run takes an Action with no
                // parameters.
                Run(() => oGoto.ProcessMenuClick(false));
            }
        }

        static void Save(string sConfig, string sMailFile, bool bIncoming, string sParentDocID)
        {
            cSaveAndSend oSave = new cSaveAndSend { CLientDllPath = sConfig, SaveFullpath = sMailFile, sMailIdentifier = sParentDocID };
            Run(() => oSave.ProcessSaveAndSendWithWrench(bIncoming));
            // A null document number is reported as nothing added, and the other result fields are
            // then not printed.
            if (oSave.rDoc_No == null)
            {
                Console.WriteLine("No document was added.");
                return;
            }
            Console.WriteLine("Document number:    " + oSave.rDoc_No);
            Console.WriteLine("Sheet:              " + oSave.rSheetNo);
            Console.WriteLine("File id:            " + oSave.rFileID);
            Console.WriteLine("Original file name: " + oSave.rOrgFileName);
            Console.WriteLine("Encrypted id:       " + oSave.sDocID);
        }

        static void Connect(string sConfig)
        {
            cAddToWrench oAdd = new cAddToWrench(0) { CLientDllPath = sConfig };
            Run(oAdd.ProcessMenuClick);
            // The cast to Shared.Tools runs only when the connection check succeeds, and it throws
            // InvalidCastException if ToolsObject has another type.
            Console.WriteLine(oAdd.ConnectionObject is cWrenchConnection oConnection && oConnection.InilializationSuccess ? "Connected to " + ((Shared.Tools)oAdd.ToolsObject).ServerURL : "Not connected.");
        }

        /// <summary>
        /// Calls the add-in, then keeps its windows running until the user closes them.
        /// </summary>
        static void Run(Action oCall)
        {
            oCall();
            // OpenForms also lists hidden forms, but only visible ones keep the loop going; if the
            // call shows no window, Run returns at once. The 20 ms sleep limits polling to about
            // fifty passes a second.
            while (Application.OpenForms.Cast<Form>().Any(f => f.Visible))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
        #endregion
    }
}
