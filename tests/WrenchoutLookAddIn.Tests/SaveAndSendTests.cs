/*
 * Checks that cSaveAndSend saves a mail file to the server as a document. The constructor logs in
 * through TestServer and writes a small .msg text file. NewSaveAndSend builds the handler for that
 * file with an optional mail identifier, which the reply test sets to 103. After
 * ProcessSaveAndSendWithWrench, the tests compare the handler's result fields (rDoc_No, rGenoKey,
 * sDocID and others) with the rows that Document reads back. Message boxes and the add window are
 * answered by Ui answers registered before each call, and Dispose closes whatever is left open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// Saving and sending a mail into Wrench through cSaveAndSend as Outlook calls it.
    /// </summary>
    public class SaveAndSendTests : IDisposable
    {
        Tools oTools;
        cWrenchConnection oConnection;
        /// <summary>
        /// Holds the text "Subject: Site visit", which is checked again after the file is stored.
        /// </summary>
        string sMailFile;

        public SaveAndSendTests()
        {
            oTools = TestServer.LoggedIn(out oConnection);
            sMailFile = Path.Combine(TestServer.NewFolder(), "Site visit.msg");
            File.WriteAllText(sMailFile, "Subject: Site visit");
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        cSaveAndSend NewSaveAndSend(string sMailIdentifier = "")
        {
            // SaveFullpath is the file that gets stored; the identifier defaults to empty.
            return new cSaveAndSend { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, SaveFullpath = sMailFile, sMailIdentifier = sMailIdentifier };
        }

        DataRow Document(string sIdocId)
        {
            // The LEFT JOINs keep the DOC_INFO row even when it has no correspondence or file row;
            // the joined columns are then DBNull. Rows[0] throws if no document has this IDOC_ID.
            return TestServer.Query(oTools, "SELECT DI.*, DC.CORR_ID, DC.MAIL_DIRECTION, DC.PARENT_CORR_ID, FI.VAULT_PATH FROM DOC_INFO DI LEFT JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + sIdocId).Rows[0];
        }

        static string Decrypted(string sDocID)
        {
            string sValue = string.Empty, sErr = string.Empty;
            // sDocID must start with "0_"; the rest is decrypted to the IDOC_ID that the queries
            // use.
            Assert.StartsWith("0_", sDocID);
            Cryptography.Decrypt_String(sDocID.Substring(2), ref sValue, ref sErr);
            return sValue;
        }

        [Fact]
        public void Incoming_mail_without_the_add_window_becomes_new_correspondence()
        {
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            cSaveAndSend oSave = NewSaveAndSend();

            // true gives MAIL_DIRECTION 0 and a number of "CORR-" plus the IDOC_ID padded to four
            // digits; for example, IDOC_ID 4 gives "CORR-0004".
            oSave.ProcessSaveAndSendWithWrench(true);

            Assert.Equal(new[] { "Document is added successfully" }, lMessages);
            string sIdocId = Decrypted(oSave.sDocID);
            DataRow oDocument = Document(sIdocId);
            Assert.Equal("CORR-" + int.Parse(sIdocId).ToString("0000"), oSave.rDoc_No);
            Assert.Equal(oDocument["DOC_NO"], oSave.rDoc_No);
            // Sheet number, file ID and genealogy come back as strings; without the add window the
            // genealogy is 11.
            Assert.Equal("1", oSave.rSheetNo);
            Assert.Equal(oDocument["FILE_ID"].ToString(), oSave.rFileID);
            Assert.Equal("Site visit.msg", oSave.rOrgFileName);
            Assert.Equal("11", oSave.rGenoKey);
            Assert.Equal(0L, oDocument["MAIL_DIRECTION"]);
            // The stored copy lives at VAULT_PATH under FileStorePath and must keep the mail's
            // content.
            Assert.Equal("Subject: Site visit", File.ReadAllText(Path.Combine(oTools.FileStorePath, oDocument["VAULT_PATH"].ToString())));
        }

        [Fact]
        public void Outgoing_reply_is_linked_to_the_parent_mails_correspondence()
        {
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            cSaveAndSend oSave = NewSaveAndSend("103");

            // false with identifier 103 stores an outgoing mail (MAIL_DIRECTION 1) marked as a
            // reply, with PARENT_CORR_ID 501, genealogy 11 and the group caption checked below.
            oSave.ProcessSaveAndSendWithWrench(false);

            Assert.Equal(new[] { "Document is added successfully" }, lMessages);
            Assert.True(oSave.sIsReply);
            DataRow oDocument = Document(Decrypted(oSave.sDocID));
            Assert.Equal(1L, oDocument["MAIL_DIRECTION"]);
            Assert.Equal(501L, oDocument["PARENT_CORR_ID"]);
            Assert.Equal(11L, oDocument["GENO_KEY"]);
            Assert.Equal("11", oSave.rGenoKey);
            Assert.Equal("Design queries", TestServer.Query(oTools, "SELECT GROUP_CAPTION FROM DOC_CORRESPONDENCE_DET WHERE CORR_ID = " + oDocument["CORR_ID"]).Rows[0][0]);
        }

        [Fact]
        public void A_failed_upload_of_the_saved_mail_is_reported()
        {
            List<string> lMessages = new List<string>();
            // The first answer records the success message, deletes the mail file and registers a
            // second answer; the later upload of that file then fails, and its message is recorded
            // too.
            Ui.WhenMessage(lMessages, () => { File.Delete(sMailFile); Ui.WhenMessage(lMessages); });
            cSaveAndSend oSave = NewSaveAndSend();
            // Setting iReqUpload to 1 makes the save upload the mail file after the document is
            // added.
            oSave.iReqUpload = 1;

            oSave.ProcessSaveAndSendWithWrench(true);

            Assert.Equal(2, lMessages.Count);
            Assert.Equal("Document is added successfully", lMessages[0]);
            Assert.StartsWith("Failed to upload the mail to Wrench :", lMessages[1]);
            Assert.Contains("Site visit.msg", lMessages[1]);
        }

        [Fact]
        public void Without_a_default_correspondence_genealogy_it_says_so()
        {
            // With no default correspondence genealogy, the save stops with a message before
            // rDoc_No is set.
            TestServer.Query(oTools, "UPDATE SYS_CONFIG SET DEF_GENO_KEY_CORRES = NULL");
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            cSaveAndSend oSave = NewSaveAndSend();

            oSave.ProcessSaveAndSendWithWrench(true);

            Assert.Equal(new[] { "Please configure default correspondence genealogy." }, lMessages);
            Assert.Null(oSave.rDoc_No);
        }

        [Fact]
        public void With_the_add_window_the_document_is_added_where_the_user_picks()
        {
            // With SHOW_ADD_UI_OUTLOOK set to 1 the add window appears; its answer records the
            // window's details, picks genealogy 10 and presses Add.
            TestServer.Query(oTools, "UPDATE CONFIG_MAIL SET SHOW_ADD_UI_OUTLOOK = 1");
            string sShown = null;
            Ui.WhenShown<Document.frmAddDocument>(f =>
            {
                sShown = f.Details;
                Ui.Field<ComboBox>(f, "cboGenealogy").SelectedValue = 10L;
                Ui.Field<Button>(f, "btnAdd").PerformClick();
            });
            cSaveAndSend oSave = NewSaveAndSend();

            oSave.ProcessSaveAndSendWithWrench(false);

            // The window is shown the saved file's path; DOC_OPERATION becomes SUCCESS and the
            // number starts with "DOCS-", unlike the "CORR-" numbers given without the window.
            Assert.Contains("File: " + sMailFile, sShown);
            Assert.Equal("SUCCESS", oTools.DOC_OPERATION);
            DataRow oDocument = Document(Decrypted(oSave.sDocID));
            Assert.Equal(oDocument["DOC_NO"], oSave.rDoc_No);
            Assert.StartsWith("DOCS-", oSave.rDoc_No);
            Assert.Equal("10", oSave.rGenoKey);
            Assert.Equal(1L, oDocument["MAIL_DIRECTION"]);
        }

        [Fact]
        public void Cancelling_the_add_window_adds_nothing()
        {
            TestServer.Query(oTools, "UPDATE CONFIG_MAIL SET SHOW_ADD_UI_OUTLOOK = 1");
            // Cancel is pressed instead of Add, so sDocID stays null and DOC_INFO keeps its three
            // starting rows.
            Ui.WhenShown<Document.frmAddDocument>(f => Ui.Field<Button>(f, "btnCancel").PerformClick());
            cSaveAndSend oSave = NewSaveAndSend();

            oSave.ProcessSaveAndSendWithWrench(true);

            Assert.Null(oSave.sDocID);
            Assert.Equal(3, TestServer.Query(oTools, "SELECT * FROM DOC_INFO").Rows.Count);
        }

        [Fact]
        public void UploadNeeded_and_ReplaceFile_change_the_stored_file()
        {
            cSaveAndSend oSave = NewSaveAndSend();
            string sErr = string.Empty;
            string sNew = Path.Combine(TestServer.NewFolder(), "Site visit v2.msg");
            File.WriteAllText(sNew, "Subject: Site visit, revised");

            // Returns 1 and replaces the stored content and original name of the FILE_ID given as
            // the third argument, here 1.
            Assert.Equal(1, oSave.UploadNeeded(sNew, "10", "1", "Site visit v2.msg", ref sErr));
            DataRow oFile = TestServer.Query(oTools, "SELECT * FROM FILE_INDEX WHERE FILE_ID = 1").Rows[0];
            Assert.Equal("Subject: Site visit, revised", File.ReadAllText(Path.Combine(oTools.FileStorePath, oFile["VAULT_PATH"].ToString())));
            Assert.Equal("Site visit v2.msg", oFile["ORIGINAL_F_NAME"]);

            // ReplaceFile does the same for FILE_ID 2, storing the original mail file.
            Assert.Equal(1, oSave.ReplaceFile(sMailFile, "10", "2", "Site visit.msg", ref sErr));
            oFile = TestServer.Query(oTools, "SELECT * FROM FILE_INDEX WHERE FILE_ID = 2").Rows[0];
            Assert.Equal("Subject: Site visit", File.ReadAllText(Path.Combine(oTools.FileStorePath, oFile["VAULT_PATH"].ToString())));

            // A FILE_ID with no row returns -1 and puts the reason in sErr.
            Assert.Equal(-1, oSave.UploadNeeded(sNew, "10", "999", "x.msg", ref sErr));
            Assert.Equal("File 999 does not exist.", sErr);
        }

        [Fact]
        public void ConnectToWrenchSrv_uses_the_client_path_and_a_token()
        {
            string sClientFolder = Path.GetDirectoryName(oConnection.sConfigPath);
            // ClientPath.xml in the local user app-data folder names the client folder, which is
            // where TestServer wrote WrenchConfig.xml.
            Directory.CreateDirectory(Application.LocalUserAppDataPath);
            File.WriteAllText(Path.Combine(Application.LocalUserAppDataPath, "ClientPath.xml"),
                "<CLIENT><PATH><CLIENT_DIRECTORY_PATH>" + sClientFolder + "</CLIENT_DIRECTORY_PATH></PATH></CLIENT>");
            Tools oNewTools = new Tools { ApplicationPath = sClientFolder };

            // A cSaveAndSend with no properties set connects on its own. It fills oNewTools with
            // server URL wrench.db, local server 1, login ADMIN and a non-empty token, and the
            // last query shows it reaches the same three-document database.
            Assert.Equal(1, new cSaveAndSend().ConnectToWrenchSrv(ref oNewTools));
            Assert.Equal("wrench.db", oNewTools.ServerURL);
            Assert.Equal(1, oNewTools.LocalServerID);
            Assert.Equal("ADMIN", oNewTools.LoginName);
            Assert.NotEqual("", oNewTools.sToken);
            Assert.Equal(3, TestServer.Query(oNewTools, "SELECT * FROM DOC_INFO").Rows.Count);
        }
    }
}
