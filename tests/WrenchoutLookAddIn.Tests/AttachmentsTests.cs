/*
 * Exercises the add-in's attachment entry points against a logged-in test server: cAddAttachments
 * built from three temporary text files, and cAddToWrench connecting from the client configuration
 * path. Each test registers Ui.WhenShown handlers before calling ProcessMenuClick, because the
 * windows those calls open are handled inside the callbacks. The callbacks read the window's grid
 * or details, make a choice and close the window, and the assertions then run on the values they
 * captured. The constructor logs in and writes the files, and Dispose closes windows so one test's
 * forms do not remain for the next.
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
    /// Adding mail attachments to Wrench through cAddAttachments, and connecting through cAddToWrench, as Outlook calls them.
    /// </summary>
    public class AttachmentsTests : IDisposable
    {
        /// <summary>
        /// Shared by the helper and every test; the constructor sets it through
        /// TestServer.LoggedIn, which also fills oConnection.
        /// </summary>
        Tools oTools;
        cWrenchConnection oConnection;
        string[] saFiles;

        public AttachmentsTests()
        {
            oTools = TestServer.LoggedIn(out oConnection);
            string sFolder = TestServer.NewFolder();
            // Three files in a fresh folder, in this order: index 0 Calc.txt, 1 Photo.txt, 2
            // Notes.txt. Tests pick files by these indices, and each file's text is its own path,
            // so no file is empty.
            saFiles = new[] { "Calc.txt", "Photo.txt", "Notes.txt" }.Select(f => Path.Combine(sFolder, f)).ToArray();
            foreach (string sFile in saFiles)
                File.WriteAllText(sFile, sFile);
        }

        public void Dispose()
        {
            // Runs after each test, so Application.OpenForms checks in later tests do not see
            // windows left by an earlier one.
            Ui.CloseAll();
        }

        /// <summary>
        /// Builds the command as the host would, with the shared tools and connection, the client
        /// configuration path and ClickedMenuItem 0; saPaths become AttachmentSavedPaths in the
        /// order given.
        /// </summary>
        cAddAttachments NewAddAttachments(params string[] saPaths)
        {
            return new cAddAttachments { ToolsObject = oTools, ConnectionObject = oConnection, CLientDllPath = oConnection.sConfigPath, AttachmentSavedPaths = saPaths, ClickedMenuItem = 0 };
        }

        /// <summary>
        /// Ticks the given zero-based rows of the chooser's file table by setting IS_CHECKED to 1,
        /// then presses OK; rows not listed keep their value.
        /// </summary>
        static void Choose(frmSelectAttachmentsForAddToWrench oChooser, params int[] iaRows)
        {
            DataTable oFiles = oChooser.GetSetFileSelectTable;
            foreach (int iRow in iaRows)
                oFiles.Rows[iRow]["IS_CHECKED"] = 1;
            Ui.Field<Button>(oChooser, "btnOk").PerformClick();
        }

        [Fact]
        public void One_chosen_file_opens_the_add_window_with_it()
        {
            string sAdd = null;
            List<string> lListed = null;
            Ui.WhenShown<frmSelectAttachmentsForAddToWrench>(f =>
            {
                // Cell 2 of each grid row holds the file name. The list is captured before
                // choosing, so the test can check that the chooser shows bare names rather than
                // full paths.
                lListed = Ui.Field<DataGridView>(f, "dgvFiles").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value.ToString()).ToList();
                Choose(f, 0);
            });
            Ui.WhenShown<Document.frmAddDocument>(f => { sAdd = f.Details; f.Close(); });

            NewAddAttachments(saFiles[0]).ProcessMenuClick();

            // One chosen file goes to the single-document window, not the bulk window, and its
            // details carry the full path.
            Assert.Equal(new[] { "Calc.txt" }, lListed);
            Assert.Contains("File: " + saFiles[0], sAdd);
        }

        [Fact]
        public void Several_files_open_the_bulk_window_with_the_chosen_files_and_default_revision()
        {
            DataTable oDocuments = null;
            bool bAddEnabled = false;
            // Rows 0 and 2 pick Calc.txt and Notes.txt, skipping Photo.txt.
            Ui.WhenShown<frmSelectAttachmentsForAddToWrench>(f => Choose(f, 0, 2));
            Ui.WhenShown<Document.frmBulkDocumentHandling>(f =>
            {
                oDocuments = Ui.Field<DataSet>(f, "oDsGrid").Tables["Documents"];
                // Adding counts as enabled only when the add button is on and navBarGroup2 is
                // hidden.
                bAddEnabled = Ui.Field<ToolStripButton>(f, "tbnAddtoWrench").Enabled && !Ui.Field<DevExpress.XtraNavBar.NavBarGroup>(f, "navBarGroup2").Visible;
                f.Close();
            });

            NewAddAttachments(saFiles).ProcessMenuClick();

            Assert.Equal(new[] { "Calc.txt", "Notes.txt" }, oDocuments.Rows.Cast<DataRow>().Select(r => r["FILE_NAME"].ToString()));
            // SRLNO numbers the chosen files from 1 in chosen order, and each file starts at
            // revision A with REV_ID 1.
            Assert.Equal(new object[] { 1, 2 }, oDocuments.Rows.Cast<DataRow>().Select(r => r["SRLNO"]));
            Assert.All(oDocuments.Rows.Cast<DataRow>(), r => { Assert.Equal("A", r["REV_NO"]); Assert.Equal(1, r["REV_ID"]); });
            Assert.True(bAddEnabled);
            // The static genealogy data set must hold rows once the bulk path has run.
            Assert.NotEmpty(Tools.oDsGenealogy.Tables[0].Rows);
        }

        [Fact]
        public void Cancelling_the_chooser_does_nothing()
        {
            Ui.WhenShown<frmSelectAttachmentsForAddToWrench>(f => Ui.Field<Button>(f, "btnCancel").PerformClick());

            // After Cancel is pressed, neither add window may open.
            NewAddAttachments(saFiles).ProcessMenuClick();

            Assert.Empty(Application.OpenForms.OfType<Document.frmBulkDocumentHandling>());
            Assert.Empty(Application.OpenForms.OfType<Document.frmAddDocument>());
        }

        [Fact]
        public void Selected_attachments_skip_the_chooser()
        {
            DataTable oDocuments = null;
            Ui.WhenShown<Document.frmBulkDocumentHandling>(f => { oDocuments = Ui.Field<DataSet>(f, "oDsGrid").Tables["Documents"]; f.Close(); });

            // ProcessMenuClickForSelectedAttachments takes every path given, so no chooser handler
            // is registered and both files land in the bulk grid in order.
            NewAddAttachments(saFiles[1], saFiles[2]).ProcessMenuClickForSelectedAttachments();

            Assert.Equal(new[] { "Photo.txt", "Notes.txt" }, oDocuments.Rows.Cast<DataRow>().Select(r => r["FILE_NAME"].ToString()));
        }

        [Fact]
        public void cAddToWrench_connects_with_the_client_configuration()
        {
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            // Built with only the configuration path, so ProcessMenuClick has to create its own
            // Tools and connection.
            cAddToWrench oAdd = new cAddToWrench(0) { CLientDllPath = oConnection.sConfigPath };

            oAdd.ProcessMenuClick();

            // The only message shown is the application-domain line that names the configuration
            // path.
            Assert.Equal(new[] { "Application Domain :" + oConnection.sConfigPath }, lMessages);
            Tools oNewTools = Assert.IsType<Tools>(oAdd.ToolsObject);
            Assert.True(((cWrenchConnection)oAdd.ConnectionObject).InilializationSuccess);
            Assert.IsType<cInterfaceImpl>(oNewTools.oIShowObj);
        }
    }
}
