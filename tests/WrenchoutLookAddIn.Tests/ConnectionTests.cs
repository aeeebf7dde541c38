/*
 * Drives cWrenchConnection through connecting, logging in and failing, and checks the effects on
 * Tools and on the test database. Most tests start from TestServer.Connect. The failure cases
 * point sConfigPath at a WrenchConfig.xml inside a fresh, empty folder, so the configuration is
 * absent. Login windows and message boxes are answered through Ui.WhenLogin, Ui.WhenShown and
 * Ui.WhenMessage, which are set up before the call that opens them. The authentication-type tests
 * change SYS_CONFIG and USER_MSTR directly with SQL before calling Login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    public class ConnectionTests : IDisposable
    {
        /// <summary>
        /// Closes windows left by any test, so later tests see no stray forms.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void ConnectToWrenchSrv_sets_up_tools_from_the_configuration()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);

            Assert.True(oConnection.InilializationSuccess);
            // ServerURL comes from the configuration, and ApplicationPath is the folder that holds
            // it. The database file named by the URL must exist in that folder.
            Assert.Equal("wrench.db", oTools.ServerURL);
            Assert.Equal(Path.GetDirectoryName(oConnection.sConfigPath), oTools.ApplicationPath);
            Assert.IsType<cInterfaceImpl>(oTools.oIShowObj);
            // Before any user logs in, the login ID is the machine's MAC ID.
            Assert.Equal(oTools.GetMAC_ID(), oTools.SloginID);
            Assert.True(File.Exists(Path.Combine(oTools.ApplicationPath, "wrench.db")));
        }

        [Fact]
        public void ConnectToWrenchSrv_without_configuration_file_says_so()
        {
            Tools oTools = new Tools();
            cWrenchConnection oConnection = new cWrenchConnection(ref oTools);
            // The folder is new, so this configuration file does not exist.
            oConnection.sConfigPath = Path.Combine(TestServer.NewFolder(), "WrenchConfig.xml");
            string sErr = string.Empty;

            Assert.Equal(-1, oConnection.ConnectToWrenchSrv(ref sErr));
            // The message ends with a non-breaking space (U+00A0). The show-objects hook stays
            // unregistered when connecting fails.
            Assert.Equal("Configuration file is missing\u00A0", sErr);
            Assert.Null(oTools.oIShowObj);
        }

        [Fact]
        public void IsLogIn_logs_in_through_the_login_window()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            string sErr = string.Empty;
            Ui.WhenLogin("admin", "wrench");

            Assert.True(oConnection.IsLogIn(ref sErr));
            Assert.Equal("admin", oTools.LoginName);
            Assert.Equal("1", oTools.sLogin_ID);
            // The session row ties the issued token to the user. A second IsLogIn must still
            // return true once the user is logged in.
            Assert.Equal(1, TestServer.Query(oTools, "SELECT * FROM LOGIN_SESSION WHERE TOKEN = '" + oTools.sToken + "' AND LOGIN_NAME = 'admin'").Rows.Count);
            Assert.True(oConnection.IsLogIn(ref sErr));
        }

        [Fact]
        public void Wrong_password_keeps_the_login_window_open_with_the_reason()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            string sErr = string.Empty, sShown = null;
            Ui.WhenLogin("admin", "guess", f =>
            {
                // Captures the login window's message while the window is still open, or "closed"
                // if it has already closed, then leaves through the exit button.
                sShown = f.Visible ? Ui.Field<Label>(f, "lblMessage").Text : "closed";
                Ui.Field<Button>(f, "btnExit").PerformClick();
            });

            Assert.False(oConnection.IsLogIn(ref sErr));
            Assert.Equal("Invalid login name or password.", sShown);
            // A failed login leaves LoginName empty.
            Assert.Equal("", oTools.LoginName);
        }

        [Fact]
        public void Login_before_any_connection_connects_first()
        {
            Tools oTools = null;
            // oTools starts null, so Login must connect from sConfigPath and create its own Tools
            // first. The empty message list shows that no message box appears along the way.
            cWrenchConnection oConnection = new cWrenchConnection(ref oTools) { sConfigPath = TestServer.NewConfig() };
            string sLoginName = string.Empty;
            List<string> lMessages = new List<string>();
            Ui.WhenMessage(lMessages);
            Ui.WhenLogin("admin", "wrench");

            Assert.Equal(CEnumerator.ReturnCode.Success, oConnection.Login(ref sLoginName));
            Assert.Equal("admin", sLoginName);
            Assert.Empty(lMessages);
        }

        [Fact]
        public void A_failed_reconnect_is_reported_by_each_entry_point()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            string sMissing = Path.Combine(TestServer.NewFolder(), "WrenchConfig.xml"), sAttachment = sMissing + ".txt";
            File.WriteAllText(sAttachment, "attachment");
            List<string> lMessages = new List<string>();
            Action<Utilities.frmLogin> oExit = null;
            // The handler registers itself again each time it runs, so every login window that
            // appears is exited. The first WhenMessage handler below likewise re-arms itself once,
            // because cAddToWrench shows two messages.
            oExit = f => { Ui.Field<Button>(f, "btnExit").PerformClick(); Ui.WhenShown(oExit); };
            Ui.WhenShown(oExit);

            Ui.WhenMessage(lMessages, () => Ui.WhenMessage(lMessages));
            // Each entry point reconnects with the missing configuration. cAddToWrench first shows
            // the application-domain line, then each of the four calls reports the missing file
            // once.
            new cAddToWrench(0) { ToolsObject = oTools, CLientDllPath = sMissing }.ProcessMenuClick();
            Ui.WhenMessage(lMessages);
            new cAddAttachments { ToolsObject = oTools, CLientDllPath = sMissing, ClickedMenuItem = 0, AttachmentSavedPaths = new[] { sAttachment } }.ProcessMenuClickForSelectedAttachments();
            Ui.WhenMessage(lMessages);
            new cGotoObject(1, 0) { ToolsObject = oTools, CLientDllPath = sMissing }.ProcessMenuClick(false);
            Ui.WhenMessage(lMessages);
            new cSaveAndSend { ToolsObject = oTools, CLientDllPath = sMissing, SaveFullpath = sMissing }.ProcessSaveAndSendWithWrench(true);

            // Five messages in all, in call order.
            Assert.Equal(new[] { "Application Domain :" + sMissing }.Concat(Enumerable.Repeat("Configuration file is missing\u00A0", 4)), lMessages);
        }

        [Fact]
        public void Operating_system_authentication_logs_a_mapped_user_in_without_the_window()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            // With AUTHENTICATION_TYPE 1 and the current OS user mapped to a seeded login, Login
            // succeeds without the login window and returns the mapped login name.
            TestServer.Query(oTools, "UPDATE SYS_CONFIG SET AUTHENTICATION_TYPE = 1");
            TestServer.Query(oTools, "UPDATE USER_MSTR SET OS_USER_NAME = '" + Environment.UserName + "' WHERE LOGIN_NAME = 'jsmith'");
            string sLoginName = string.Empty;

            Assert.Equal(CEnumerator.ReturnCode.Success, oConnection.Login(ref sLoginName));
            Assert.Equal("jsmith", sLoginName);
            Assert.Equal(1, oTools.AuthenticationType);
        }

        [Fact]
        public void Operating_system_authentication_refuses_an_unmapped_user()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            // With type 2 and no user mapped, Login falls back to the login window, which is
            // exited, and fails. AuthenticationType still reflects the setting.
            TestServer.Query(oTools, "UPDATE SYS_CONFIG SET AUTHENTICATION_TYPE = 2");
            string sLoginName = string.Empty;
            Ui.WhenShown<Utilities.frmLogin>(f => Ui.Field<Button>(f, "btnExit").PerformClick());

            Assert.Equal(CEnumerator.ReturnCode.Failure, oConnection.Login(ref sLoginName));
            Assert.Equal(2, oTools.AuthenticationType);
        }

        [Fact]
        public void The_framework_opens_a_project_or_transmittal_through_oOpenProject()
        {
            cWrenchConnection oConnection;
            Tools oTools = TestServer.Connect(out oConnection);
            string sTransmittal = null;
            Ui.WhenShown<Transmittal.frmTransmittal>(f => { sTransmittal = f.Details; f.Close(); });

            // RaiseOpenProject routes by eObType. A project opens frmOrder titled "Project-" plus
            // sOrderName, and a transmittal opens frmTransmittal with its id.
            oTools.RaiseOpenProject(new ToolsProjectArgs { iProjectId = 1, eObType = Enumerators.Objects.Project, sOrderName = "PRJ-001" });
            oTools.RaiseOpenProject(new ToolsProjectArgs { iProjectId = 301, eObType = Enumerators.Objects.Transmittal });

            WorkOrder.frmOrder oOrder = Assert.Single(Application.OpenForms.OfType<WorkOrder.frmOrder>());
            Assert.Equal("Project-PRJ-001", oOrder.Text);
            Assert.Contains("Project ID: 1", oOrder.Details);
            Assert.Contains("Transmittal ID: 301", sTransmittal);
        }
    }
}
