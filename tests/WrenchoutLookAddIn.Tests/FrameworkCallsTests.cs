/*
 * Calls the IShowObjects interface that the connection registers on Tools, as the framework would,
 * then checks the windows, data sets, database rows and files that result. The constructor
 * connects and sets LoginName to admin without going through the login window, so calls that
 * record a user, such as a check-out, write admin. The seeded documents differ in state: 101 and
 * 102 start free, 103 is checked out by another user, and 999 does not exist. Windows opened by
 * the calls are read and closed inside Ui.WhenShown handlers registered beforehand, and Dispose
 * closes any that are left open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// The framework's calls into the add-in, through oTools.oIShowObj as the connection registers it.
    /// </summary>
    public class FrameworkCallsTests : IDisposable
    {
        Tools oTools;
        IShowObjects oShow;

        public FrameworkCallsTests()
        {
            cWrenchConnection oConnection;
            oTools = TestServer.Connect(out oConnection);
            oTools.LoginName = "admin";
            // Taken from the connection's registration. Every test reaches the add-in through this
            // interface except the DelinkDocument test.
            oShow = oTools.oIShowObj;
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void The_framework_asks_for_windows_and_they_open_with_the_ids_asked()
        {
            string sTask = null, sDocument = null;
            Ui.WhenShown<WorkBreakdown.frmTaskDetails>(f => { sTask = f.Details; f.Close(); });
            // Windows are requested one at a time, and each handler is registered just before its
            // call. frmTransmittal has no handler, so it stays open and is found in OpenForms
            // afterward.
            oShow.ShowTaskDetails(201, 0);
            Ui.WhenShown<Document.frmDocDetails>(f => { sDocument = f.Details; f.Close(); });
            oShow.ShowDocumentDetails(102);
            oShow.ShowTransmittal(301);
            // With BOM_CATEGORY_ID 1 the BOM window opens as MBOM. eCategory starts at EBOM, so
            // the assertion shows the value came from the window.
            TestServer.Query(oTools, "UPDATE BOM_HDR SET BOM_CATEGORY_ID = 1");
            WBizLogics.CEnum.BOMCategory eCategory = WBizLogics.CEnum.BOMCategory.EBOM;
            Ui.WhenShown<BOM.frmBOMPropertyValues>(f => { eCategory = f.BOMCategory; f.Close(); });
            oShow.ShowBOMDetails(1, "1");

            Assert.Equal(WBizLogics.CEnum.BOMCategory.MBOM, eCategory);
            Assert.Contains("Task ID: 201", sTask);
            Assert.Contains("Document ID: 102", sDocument);
            Transmittal.frmTransmittal oTransmittal = Assert.Single(Application.OpenForms.OfType<Transmittal.frmTransmittal>());
            Assert.Contains("Transmittal ID: 301", oTransmittal.Details);
        }

        [Fact]
        public void CheckIn_CheckOut_checks_the_document_out_then_back_in()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;

            // The same call toggles the document. The first call checks 101 out to the current
            // login, the second checks it back in and sets COUT_BY to NULL, and both return 1.
            Assert.Equal(1, oShow.CheckIn_CheckOut(101, ref oDs, ref sErr));
            Assert.Equal("admin", TestServer.Query(oTools, "SELECT COUT_BY FROM DOC_INFO WHERE IDOC_ID = 101").Rows[0][0]);
            Assert.Equal(1, oShow.CheckIn_CheckOut(101, ref oDs, ref sErr));
            Assert.Equal(DBNull.Value, TestServer.Query(oTools, "SELECT COUT_BY FROM DOC_INFO WHERE IDOC_ID = 101").Rows[0][0]);

            // A document held by another user is refused with -1 and a message that names the
            // holder.
            Assert.Equal(-1, oShow.CheckIn_CheckOut(103, ref oDs, ref sErr));
            Assert.Equal("The document is checked out by jsmith.", sErr);
        }

        [Fact]
        public void HandleCheck_In_Out_refuses_a_checked_out_document_and_checks_out_a_free_one()
        {
            List<string> lMessages = new List<string>();
            bool bCancelled = false;
            Ui.WhenMessage(lMessages);

            // 103 is refused with a message whose text begins with a space. 102 is checked out to
            // admin with no message, so exactly one message is collected.
            oShow.HandleCheck_In_Out(103, ref bCancelled);
            oShow.HandleCheck_In_Out(102, ref bCancelled);

            Assert.Equal(new[] { " The file is already been checked out." }, lMessages);
            Assert.Equal("admin", TestServer.Query(oTools, "SELECT COUT_BY FROM DOC_INFO WHERE IDOC_ID = 102").Rows[0][0]);
        }

        [Fact]
        public void HandleCheck_In_Out_of_a_missing_document_says_it_does_not_exist()
        {
            List<string> lMessages = new List<string>();
            bool bCancelled = false;
            Ui.WhenMessage(lMessages);

            // A missing id produces a single message that carries a code in parentheses.
            oShow.HandleCheck_In_Out(999, ref bCancelled);

            Assert.Equal(new[] { "The document does not exist. (708090)" }, lMessages);
        }

        [Fact]
        public void SendDocsByMail_opens_a_new_mail_with_the_attached_documents_and_their_file_types()
        {
            DataSet oDsMail = new DataSet();
            DataTable oAttachments = oDsMail.Tables.Add("ATTACHMENTS");
            oAttachments.Columns.Add("IDOC_ID");
            oAttachments.Rows.Add("101");
            // The non-numeric id "x" is skipped. The other two rows are listed in row order, each
            // with its document number and file type.
            oAttachments.Rows.Add("x");
            oAttachments.Rows.Add("103");
            string sMail = null;
            Ui.WhenShown<Mail.frmNewMail>(f => { sMail = f.Details; f.Close(); });

            oShow.SendDocsByMail(oDsMail, "Drawings", "Please review");

            Assert.Contains("Subject: Drawings", sMail);
            Assert.Contains("Attachments: DOC-0101 (file type 1), COR-0103 (file type 1)", sMail);
        }

        [Fact]
        public void GetRevisionSeriesDetailsForDocument_reads_the_series()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;

            // Series 1 returns its revisions A then B, and each row carries the series
            // description.
            Assert.Equal(1, oShow.GetRevisionSeriesDetailsForDocument(1, ref oDs, ref sErr));
            Assert.Equal(new[] { "A", "B" }, oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["EXTERNAL_REV_NO"].ToString()));
            Assert.Equal("Alphabetic", oDs.Tables[0].Rows[0]["DESCR"]);
        }

        [Fact]
        public void Explorer_queries_go_to_FrameworkTools()
        {
            string sFields = "", sJoins = "", sWhere = "", sOrderBy = "", sErr = "", sFieldList = "IDOC_ID,DOC_NO";
            int iRowCount = 0;
            DataSet oDs = new DataSet();

            // Both calls are answered by the same SQL builders that FrameworkTools offers, reached
            // here through the interface. The filter "ITEM_ID = 102" narrows genealogy 10 to a
            // single document.
            Assert.Equal(1, oShow.GetObjectTypeSQL(Enumerators.Objects.Part, 10, Enumerators.EnumExplorerView.Files, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref sErr));
            Assert.Contains("PART_MASTER.PART_ID AS ITEM_ID", sFields);
            Assert.Equal(1, oShow.GetExplorerObjectDetailsNucleus(10, NucleusEnumerators.Nucleus_Objects.Document, "ITEM_ID = 102", ref sFieldList, 0, ref iRowCount, "", ref oDs, ref sErr));
            Assert.Equal("DOC-0102", oDs.Tables[0].Rows.Cast<DataRow>().Single()["ITEM_NO"]);
        }

        [Fact]
        public void Login_GetNextIdleTime_and_Logout_keep_the_session()
        {
            string sToken = "", sLoginId = "", sLanguage = "", sErr = "";
            int iAction = 0;
            DateTime dIdle = DateTime.MinValue;

            // A correct password marks the login on Tools and sets NextIdleTime about thirty
            // minutes ahead. The 28-to-31-minute range leaves room for time passing during the
            // test.
            Assert.Equal(1, oShow.Login(0, "jsmith", "secret", "ws", "ws", ref sToken, ref sLoginId, ref iAction, ref sLanguage, ref sErr));
            Assert.True(oTools.LoginSuccessStatus);
            Assert.InRange(oTools.NextIdleTime, DateTime.Now.AddMinutes(28), DateTime.Now.AddMinutes(31));
            Assert.Equal(1, oShow.GetNextIdleTime(ref dIdle, ref sErr));
            Assert.Equal(oTools.NextIdleTime, dIdle);

            // Logout removes the session row. A second Logout with the same token returns -1, and
            // so does GetNextIdleTime once the user is logged out.
            Assert.Equal(1, oShow.Logout(sToken, ref sErr));
            Assert.False(oTools.LoginSuccessStatus);
            Assert.Equal(0, TestServer.Query(oTools, "SELECT * FROM LOGIN_SESSION").Rows.Count);
            Assert.Equal(-1, oShow.Logout(sToken, ref sErr));
            Assert.Equal(-1, oShow.GetNextIdleTime(ref dIdle, ref sErr));
        }

        [Fact]
        public void Login_with_a_wrong_password_fails_with_the_reason()
        {
            string sToken = "", sLoginId = "", sLanguage = "", sErr = "";
            int iAction = 0;

            // The wrong password returns -1 with the same message the login window shows, and
            // LoginSuccessStatus stays false.
            Assert.Equal(-1, oShow.Login(0, "jsmith", "wrench", "ws", "ws", ref sToken, ref sLoginId, ref iAction, ref sLanguage, ref sErr));
            Assert.Equal("Invalid login name or password.", sErr);
            Assert.False(oTools.LoginSuccessStatus);
        }

        [Fact]
        public void ShowDownload_copies_the_files_and_records_a_check_out()
        {
            // Downloads go under LocalUserAppDataPath, so a fresh folder keeps the watcher XML
            // free of other tests' entries.
            oTools.LocalUserAppDataPath = TestServer.NewFolder();
            string sTarget = Path.Combine(oTools.LocalUserAppDataPath, "out", "Site layout.txt");
            DataTable oFiles = new DataTable();
            foreach (string sColumn in new[] { "FILE_ID", "CLIENT_FILE_PATH", "ORIGINAL_F_NAME", "FILE_OPERATION_TYPE", "TO_BE_WATCHED" })
                oFiles.Columns.Add(sColumn);
            // One file row: FILE_ID 2 is copied to sTarget under its original name, with
            // FILE_OPERATION_TYPE and TO_BE_WATCHED both set to 1.
            oFiles.Rows.Add(2, sTarget, "Site layout.txt", 1, 1);
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oFiles);

            oShow.ShowDownload(ref oTools, oDs);
            frmDownloadManager oManager = null;
            // The download manager may appear after ShowDownload returns, so the test polls
            // OpenForms every 100 ms for up to about 10 seconds.
            for (int i = 0; i < 100 && oManager == null; i++)
            {
                Thread.Sleep(100);
                oManager = Application.OpenForms.OfType<frmDownloadManager>().FirstOrDefault();
            }

            Assert.NotNull(oManager);
            Assert.Equal("Site layout - sample file of the Wrench stand-in server.\n", File.ReadAllText(sTarget));
            DataSet oWatcher = new DataSet();
            // The check-out is recorded in WrenchFileWatcher.xml as a single FILE_INFO row holding
            // the path, the file id and the current login.
            oWatcher.ReadXml(Path.Combine(oTools.LocalUserAppDataPath, "WrenchFileWatcher.xml"));
            DataRow oRow = oWatcher.Tables["FILE_INFO"].Rows.Cast<DataRow>().Single();
            Assert.Equal(sTarget, oRow["CHECKOUT_PATH"]);
            Assert.Equal("2", oRow["FILE_ID"]);
            Assert.Equal("admin", oRow["COUT_BY"]);
        }

        [Fact]
        public void AddAssociatedDocument_adds_the_comment_document_and_associates_it()
        {
            string sComment = Path.Combine(TestServer.NewFolder(), "Comments.txt"), sFilePath = string.Empty, sErr = string.Empty;
            File.WriteAllText(sComment, "comments");
            DataSet oDsPassed = new DataSet();
            oDsPassed.Tables.Add().Columns.AddRange(new[] { new DataColumn("GENO_KEY"), new DataColumn("IDOC_ID"), new DataColumn("DOC_NO") });
            oDsPassed.Tables[0].Rows.Add(10, 101, "DOC-0101");
            // The add window is given the comment file and Add is pressed, as a user would do.
            Ui.WhenShown<Document.frmAddDocument>(f => { f.FilePath = sComment; Ui.Field<Button>(f, "btnAdd").PerformClick(); });

            // Returns 1 and sets sFilePath to the added file. The new file is linked to 101
            // through one DOC_ASSOCIATION row whose description is the file name without its
            // extension.
            Assert.Equal(1, oShow.AddAssociatedDocument(ref oDsPassed, 101, 1, ref sFilePath, ref sErr));

            Assert.Equal(sComment, sFilePath);
            DataRow oAssociation = TestServer.Query(oTools, "SELECT * FROM DOC_ASSOCIATION WHERE IDOC_ID = 101").Rows.Cast<DataRow>().Single();
            Assert.Equal("Comments.txt", TestServer.Query(oTools, "SELECT ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID = " + oAssociation["FILE_ID"]).Rows[0][0]);
            Assert.Equal("Comments", oAssociation["DESCRIPTION"]);
        }

        [Fact]
        public void DelinkDocument_removes_the_link()
        {
            string sErr = string.Empty;

            // Called on InterFaceThread directly rather than through oShow. Removing the 101-102
            // link leaves DOC_INFO_LINKS empty, so that was its only row.
            Assert.Equal(1, new InterFaceThread(ref oTools).DelinkDocument(101, 102, 0, 0, ref sErr));
            Assert.Equal(0, TestServer.Query(oTools, "SELECT * FROM DOC_INFO_LINKS").Rows.Count);
        }
    }
}
