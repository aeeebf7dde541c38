// Stand-in for the Wrench Enterprise client's login window (Utilities.frmLogin): login name and password,
// authenticated through the framework's call into the add-in (oTools.oIShowObj.Login); on success it
// sets the login on the tools object and closes, otherwise it shows why and stays open.
using System;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    public class frmLogin : Form
    {
        Tools oTools = null;
        private Label lblLoginName = new Label();
        private Label lblPassword = new Label();
        private TextBox txtLoginName = new TextBox();
        private TextBox txtPassword = new TextBox();
        private Label lblMessage = new Label();
        private Button btnLogin = new Button();
        private Button btnExit = new Button();

        public int IsCalledFromPlugIn { get; set; }
        public int IsCalledFromPlugInOutlook { get; set; }
        public string PlugInConfigpath { get; set; }
        public int AutoLogin { get; set; }

        public frmLogin(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Login";
            ClientSize = new System.Drawing.Size(300, 150);
            lblLoginName.Text = "Login name";
            lblPassword.Text = "Password";
            lblLoginName.SetBounds(10, 13, 80, 20);
            lblPassword.SetBounds(10, 43, 80, 20);
            txtLoginName.SetBounds(90, 10, 200, 20);
            txtPassword.SetBounds(90, 40, 200, 20);
            txtPassword.PasswordChar = '*';
            lblMessage.SetBounds(10, 70, 280, 40);
            btnLogin.SetBounds(130, 115, 75, 25);
            btnExit.SetBounds(215, 115, 75, 25);
            btnLogin.Text = "Login";
            btnExit.Text = "Exit";
            btnLogin.Click += btnLogin_Click;
            btnExit.Click += (s, e) => Close();
            AcceptButton = btnLogin;
            Controls.AddRange(new Control[] { lblLoginName, lblPassword, txtLoginName, txtPassword, lblMessage, btnLogin, btnExit });
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            if (Login(string.Empty, txtPassword.Text, txtLoginName.Text, ref sErr) == 1)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                lblMessage.Text = sErr;
        }

        /// <summary>
        /// Logs in: with the password, or (AutoLogin) as the operating-system user sOSUser mapped to the login name.
        /// </summary>
        public int Login(string sOSUser, string sPassword, string sLoginName, ref string rsErr)
        {
            string sToken = string.Empty, sLoginId = string.Empty, sLanguage = string.Empty;
            int iActionFlag = 0;
            int iRet = AutoLogin == 1
                ? oTools.oIShowObj.Login(oTools.ServerID, sOSUser, sLoginName, Environment.MachineName, Environment.MachineName, ref sToken, ref sLoginId, ref sLanguage, ref rsErr)
                : oTools.oIShowObj.Login(oTools.ServerID, sLoginName, sPassword, Environment.MachineName, Environment.MachineName, ref sToken, ref sLoginId, ref iActionFlag, ref sLanguage, ref rsErr);
            if (iRet != 1)
                return -1;
            oTools.LoginName = sLoginName;
            oTools.sLogin_ID = sLoginId;
            oTools.sToken = sToken;
            return 1;
        }
    }
}
