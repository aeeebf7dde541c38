/*
 * Tests cSaveAndSendLibrary, which finds its configuration folder through the registry instead of
 * being handed a connection. Before each test, the constructor makes a fresh folder and writes a
 * WrenchConfig.xml into it. That file holds the full path of wrench.db in the same folder,
 * encrypted, as SERVER_URL. The constructor also stores the folder as PATH under the PlugInPath
 * key. LoggedIn builds the library with a null Tools that the library fills in, then logs in
 * through a login window answered by Ui.WhenLogin. The other tests use the logged-in library for
 * logout, document adds, file copies and list, user and schema queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// The add-in's own save-and-send library, configured from the registry (HKLM\Software\WrenchSolutions\PlugInPath).
    /// </summary>
    public class SaveAndSendLibraryTests : IDisposable
    {
        /// <summary>
        /// Fresh for each test; it also holds wrench.db, which ServerURL is checked against.
        /// </summary>
        string sFolder;

        public SaveAndSendLibraryTests()
        {
            string sUrl, sErr;
            sFolder = TestServer.NewFolder();
            // Unlike TestServer.NewConfig, which stores a bare file name, this config stores the
            // full path.
            Cryptography.Encrypt_String(Path.Combine(sFolder, "wrench.db"), out sUrl, out sErr);
            File.WriteAllText(sFolder + @"\WrenchConfig.xml", "<WrenchConfig><SERVER><SERVER_URL>" + sUrl + "</SERVER_URL></SERVER></WrenchConfig>");
            // Every test's constructor overwrites PATH, so the library always reads the current
            // test's folder.
            using (RegistryKey oKey = Registry.LocalMachine.CreateSubKey(@"Software\WrenchSolutions\PlugInPath"))
                oKey.SetValue("PATH", sFolder);
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        cSaveAndSendLibrary LoggedIn(out Tools oTools)
        {
            oTools = null;
            // oTools starts null and comes back set through ref; the tests read server settings
            // and run queries through it.
            cSaveAndSendLibrary oLibrary = new cSaveAndSendLibrary(ref oTools);
            string sLoginName = string.Empty;
            // Must be registered before Login, because Login shows the window that the answer
            // fills in.
            Ui.WhenLogin("jsmith", "secret");
            Assert.Equal(CEnumerator.ReturnCode.Success, oLibrary.Login(ref sLoginName));
            // Login passes the name typed into the window back through the ref argument.
            Assert.Equal("jsmith", sLoginName);
            return oLibrary;
        }

        [Fact]
        public void Configuration_from_the_registry_login_and_logout()
        {
            Tools oTools;
            cSaveAndSendLibrary oLibrary = LoggedIn(out oTools);
            List<string> lMessages = new List<string>(), lErrors = new List<string>();

            // ServerURL holds the decrypted full path from the config file, and the library has
            // set oIShowObj to a cInterfaceImpl.
            Assert.Equal(Path.Combine(sFolder, "wrench.db"), oTools.ServerURL);
            Assert.IsType<cInterfaceImpl>(oTools.oIShowObj);
            Ui.WhenMessage(lMessages);
            // Logout returns 1, shows one message, sets LoginName to an empty string and removes
            // every LOGIN_SESSION row.
            Assert.Equal(1, oLibrary.Logout(ref lErrors));
            // The message starts with a no-break space (U+00A0), and the comparison needs it
            // exactly.
            Assert.Equal(new[] { "\u00A0You have been logged out successfully" }, lMessages);
            Assert.Equal("", oTools.LoginName);
            Assert.Empty(TestServer.Query(oTools, "SELECT * FROM LOGIN_SESSION").Rows);
        }

        [Fact]
        public void Without_the_configuration_file_login_says_it_is_missing()
        {
            // Deleted after the constructor wrote it, so the registry still points at the folder
            // but the file is gone.
            File.Delete(sFolder + @"\WrenchConfig.xml");
            Tools oTools = null;
            cSaveAndSendLibrary oLibrary = new cSaveAndSendLibrary(ref oTools);
            List<string> lMessages = new List<string>();
            string sLoginName = string.Empty;
            Ui.WhenMessage(lMessages);

            // Login fails before any login window is shown, so no WhenLogin answer is registered;
            // here the no-break space comes at the end of the message.
            Assert.Equal(CEnumerator.ReturnCode.Failure, oLibrary.Login(ref sLoginName));
            Assert.Equal(new[] { "Configuration file is missing\u00A0" }, lMessages);
        }

        [Fact]
        public void AddNewDocument_adds_through_the_add_window()
        {
            Tools oTools;
            cSaveAndSendLibrary oLibrary = LoggedIn(out oTools);
            string sFile = TestServer.NewFolder() + @"\Report.txt", sDocNo = string.Empty;
            File.WriteAllText(sFile, "report");
            int iSheet = 0, iDocID = 0;
            // The answer presses Add and then closes the add window itself.
            Ui.WhenShown<Document.frmAddDocument>(f => { Ui.Field<Button>(f, "btnAdd").PerformClick(); f.Close(); });

            // sDocNo and iDocID come back by ref; they must match the stored row, whose CREATED_BY
            // is the name entered at login.
            Assert.Equal(CEnumerator.ReturnCode.Success, oLibrary.AddNewDocument(sFile, ref sDocNo, ref iSheet, ref iDocID));
            Assert.Equal(TestServer.Query(oTools, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocID).Rows[0][0], sDocNo);
            Assert.Equal("jsmith", TestServer.Query(oTools, "SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID = " + iDocID).Rows[0][0]);
        }

        [Fact]
        public void CopyFileToTempFolder_copies_into_the_attachment_folder()
        {
            Tools oTools;
            cSaveAndSendLibrary oLibrary = LoggedIn(out oTools);
            // Points the attachment folder at a fresh folder, so the copy lands in a known place.
            oTools.LocalUserAppDataPath = TestServer.NewFolder();
            string sFile = Path.Combine(TestServer.NewFolder(), "Report.txt"), sErr = string.Empty;
            File.WriteAllText(sFile, "report");

            // On success, sFile is rewritten by ref to the path of the copy under Attachment.
            Assert.Equal(1, oLibrary.CopyFileToTempFolder(ref sFile, "Report.txt", ref sErr));
            Assert.Equal(oTools.LocalUserAppDataPath + @"\Attachment\Report.txt", sFile);
            Assert.Equal("report", File.ReadAllText(sFile));
        }

        [Fact]
        public void Genealogy_user_schema_and_document_list_queries()
        {
            Tools oTools;
            cSaveAndSendLibrary oLibrary = LoggedIn(out oTools);
            List<string> lMessages = new List<string>();
            DataSet oDs = new DataSet();

            // With arguments 2 and 10 the result holds keys 10 and 11; they are sorted before
            // comparing, so row order does not matter. With arguments 1 and 0 it holds two rows.
            Assert.Equal(1, oLibrary.GetGeneologyList(2, 10, ref oDs, ref lMessages));
            Assert.Equal(new long[] { 10, 11 }, oDs.Tables[0].Rows.Cast<DataRow>().Select(r => (long)r["GENO_KEY"]).OrderBy(k => k));
            Assert.Equal(1, oLibrary.GetGeneologyList(1, 0, ref oDs, ref lMessages));
            Assert.Equal(2, oDs.Tables[0].Rows.Count);

            // The library updates last access, then reads the logged-in user's row, whose
            // USER_NAME is checked.
            Assert.Equal(CEnumerator.ReturnCode.Success, oLibrary.UpdateLastAccess());
            Assert.Equal(1, oLibrary.GetUserInformations(ref oDs, ref lMessages));
            Assert.Equal("John Smith", oDs.Tables[0].Rows[0]["USER_NAME"]);

            Assert.Equal(1, oLibrary.GetSchema(ref oDs, ref lMessages));
            // Only the first seven tables are compared, by name and in order; any later tables are
            // not checked.
            Assert.Equal(new[] { "DOC_INFO", "DOC_CORRESPONDENCE", "CUSTOM_OBJECT_CHAR_DETAILS", "CHAR_LOV", "DOC_CORRESPONDENCE_DET", "ADDITIONAL_VALUES", "DOC_REVISION_SERIES" },
                oDs.Tables.Cast<DataTable>().Take(7).Select(t => t.TableName));
            Assert.True(oDs.Tables["DOC_INFO"].Columns.Contains("API_DOC_FILE_TYPE"));

            DataSet oDocument = new DataSet();
            // The filter is passed inside the DataSet as one row with GENO_KEY 10 and FILE_TYPE
            // already quoted as '.txt'; the matching documents are then read back from Tables[0]
            // of the same DataSet.
            oDocument.Tables.Add().Columns.AddRange(new[] { new DataColumn("GENO_KEY"), new DataColumn("FILE_TYPE") });
            oDocument.Tables[0].Rows.Add(10, "'.txt'");
            Assert.Equal(1, oLibrary.GetDocumentList(ref oDocument, ref lMessages));
            Assert.Equal(new[] { "DOC-0101", "DOC-0102" }, oDocument.Tables[0].Rows.Cast<DataRow>().Select(r => r["DOC_NO"].ToString()));
        }
    }
}
