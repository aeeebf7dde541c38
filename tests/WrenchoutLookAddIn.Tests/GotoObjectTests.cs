/*
 * Checks that the menu handlers open the right detail window for the document, task or transmittal
 * linked to a mail, and show a message when the mail has none. Each test gets its own logged-in
 * Tools and connection from TestServer in the constructor. It builds handlers through Goto or a
 * cSaveAndSend with the same properties set, and finds the window each handler opened with Opened.
 * In these tests mail 1 leads to document 101, mail 2 to task 201, mail 3 to a task with two
 * documents, mail 4 to transmittal 301, and mail 99 to nothing. Dispose closes every window and
 * stops every pending answer, so each test starts with no open forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// Opening the Wrench object of a mail, through cGotoObject and cSaveAndSend as Outlook calls them.
    /// </summary>
    public class GotoObjectTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own connection
        /// and login.
        /// </summary>
        Tools oTools;
        cWrenchConnection oConnection;

        public GotoObjectTests()
        {
            // Connects to a fresh database and logs in, so the handlers see the seeded rows and a
            // live session.
            oTools = TestServer.LoggedIn(out oConnection);
        }

        public void Dispose()
        {
            // Without this, a window left over from one test would make the Assert.Single in
            // Opened fail in the next test.
            Ui.CloseAll();
        }

        cGotoObject Goto(int iMailID, int iMenu)
        {
            // The handler is given the same Tools object, connection and config path that were
            // used to log in.
            return new cGotoObject(iMailID, iMenu) { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath };
        }

        static T Opened<T>() where T : Form
        {
            // Assert.Single fails when no form of type T is open and also when several are, so
            // each check also proves that exactly one such window was opened.
            return Assert.Single(Application.OpenForms.OfType<T>());
        }

        [Fact]
        public void Document_item_opens_the_mails_document()
        {
            Goto(1, 0).ProcessMenuClick(false);

            Assert.Contains("Document ID: 101", Opened<Document.frmDocDetails>().Details);
        }

        [Fact]
        public void Task_item_opens_the_mails_task_and_document_item_its_only_document()
        {
            // The task item runs first, then the document item on the same mail, leaving one task
            // window and one document window open.
            Goto(2, 1).ProcessMenuClick(false);
            Goto(2, 0).ProcessMenuClick(false);

            WorkBreakdown.frmTaskDetails oTask = Opened<WorkBreakdown.frmTaskDetails>();
            Assert.Equal(201, oTask.ITask_ID);
            Assert.Equal(1, oTask.IWBS_ID);
            Assert.Equal(1, oTask.iOrder_ID);
            Assert.Contains("Document ID: 101", Opened<Document.frmDocDetails>().Details);
        }

        [Fact]
        public void A_task_with_several_documents_lists_them_and_View_opens_the_one_chosen()
        {
            // Set by the answer when the details window appears; the answer also closes that
            // window, so Opened could not find it afterwards.
            string sOpened = null;
            Goto(3, 0).ProcessMenuClick(false);
            frmDocumentList oList = Opened<frmDocumentList>();
            DataGridView oGrid = Ui.Field<DataGridView>(oList, "gcDocumentList");

            // Mail 3's task lists both documents by number, in this order, in a grid with a single
            // column.
            Assert.Equal(new[] { "DOC-0101", "DOC-0102" }, oGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
            Assert.Equal(1, oGrid.Columns.Count);
            // Selecting row 1 (DOC-0102) makes View open document 102 rather than 101.
            oGrid.CurrentCell = oGrid.Rows[1].Cells[0];
            // Registered before the click, so the timer is already polling when the details window
            // opens.
            Ui.WhenShown<Document.frmDocDetails>(f => { sOpened = f.Details; f.Close(); });
            Ui.Field<ToolStripMenuItem>(oList, "tsmIView").PerformClick();

            Assert.Contains("Document ID: 102", sOpened);
        }

        [Fact]
        public void Transmittal_item_opens_the_mails_transmittal()
        {
            Goto(4, 13).ProcessMenuClick(false);

            Assert.Contains("Transmittal ID: 301", Opened<Transmittal.frmTransmittal>().Details);
        }

        [Fact]
        public void ProcessOpenWithWrench_looks_the_type_up_and_Status_opens_a_saved_document()
        {
            cGotoObject oGoto = Goto(4, -1);
            // With both the menu and iObjectType at -1, the handler still opens mail 4's
            // transmittal, so the type comes from the mail itself.
            oGoto.iObjectType = -1;
            oGoto.ProcessOpenWithWrench();
            cGotoObject oSaved = Goto(102, -1);
            // With Status true, id 102 opens document 102, as the second check shows.
            oSaved.Status = true;
            oSaved.ProcessOpenWithWrench();

            Assert.Contains("Transmittal ID: 301", Opened<Transmittal.frmTransmittal>().Details);
            Assert.Contains("Document ID: 102", Opened<Document.frmDocDetails>().Details);
        }

        [Fact]
        public void A_mail_without_the_object_says_so()
        {
            // Each WhenMessage answers only the next message box, so one is registered before each
            // call; the four texts land in one list in call order.
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            Goto(99, 0).ProcessMenuClick(false);
            Ui.WhenMessage(lMessages);
            Goto(99, 1).ProcessMenuClick(false);
            Ui.WhenMessage(lMessages);
            // Mail 1 has a document but no task, so the task item gives a message different from
            // the one for mail 99.
            Goto(1, 1).ProcessMenuClick(false);
            Ui.WhenMessage(lMessages);
            Goto(99, 13).ProcessMenuClick(false);

            Assert.Equal(new[] {
                "This mail does not contain any document related object(s)",
                "This mail does not contain any task related object(s)",
                "This mail does not contain any task, please click on document",
                "This mail does not contain transmittal related object(s)" }, lMessages);
        }

        [Fact]
        public void Document_item_falls_back_to_the_document_id_when_asked()
        {
            // Passing true lets id 102 reach document 102, which the details window then shows.
            Goto(102, 0).ProcessMenuClick(true);

            Assert.Contains("Document ID: 102", Opened<Document.frmDocDetails>().Details);
        }

        [Fact]
        public void Revise_and_fast_track_events_revise_the_documents_through_ChangeManagement()
        {
            // The document item runs before the events are raised on oTools; the table passed in
            // voDtObjects holds only an IDOC_ID column.
            Goto(1, 0).ProcessMenuClick(false);
            DataTable oDocuments = new DataTable();
            oDocuments.Columns.Add("IDOC_ID", typeof(int));
            oDocuments.Rows.Add(101);

            oTools.RaiseReviseDocuments(new DCRArgs { voDtObjects = oDocuments });
            oTools.RaiseFastTrackDocuments(new DCRArgs { voDtObjects = oDocuments, viCalledFrom = 1 });

            // After one revise event and one fast-track event (viCalledFrom 1), document 101 is
            // expected at revision 2.
            Assert.Equal(2L, TestServer.Query(oTools, "SELECT REVISION_NO FROM DOC_INFO WHERE IDOC_ID = 101").Rows[0][0]);
        }

        [Fact]
        public void cSaveAndSend_items_open_the_document_task_and_transmittal()
        {
            // cSaveAndSend takes MailID and ClickedMenuItem as properties instead of constructor
            // arguments; menus 0, 1 and 13 open the same windows as the cGotoObject items.
            new cSaveAndSend { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, MailID = 1, ClickedMenuItem = 0 }.ProcessMenuClick();
            new cSaveAndSend { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, MailID = 2, ClickedMenuItem = 1 }.ProcessMenuClick();
            new cSaveAndSend { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, MailID = 4, ClickedMenuItem = 13 }.ProcessMenuClick();
            new cSaveAndSend { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, MailID = 3, ClickedMenuItem = 0 }.ProcessMenuClick();

            Assert.Contains("Document ID: 101", Opened<Document.frmDocDetails>().Details);
            Assert.Equal(201, Opened<WorkBreakdown.frmTaskDetails>().ITask_ID);
            Assert.Contains("Transmittal ID: 301", Opened<Transmittal.frmTransmittal>().Details);
            // Called only for its Assert.Single: the document item on mail 3 opens the list window
            // instead of a details window.
            Opened<frmDocumentList>();
        }
    }
}
