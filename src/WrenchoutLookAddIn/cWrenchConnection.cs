/*
 * Sets up and signs in a session for an Outlook add-in, with a shared Tools object holding all
 * connection state. ConnectToWrenchSrv reads encrypted server and proxy settings from the config
 * file at sConfigPath, decrypts and normalises them, and loads them into Tools. It then hooks the
 * open-project callback and initialises Tools, the access gateway, control texts and icons. Login
 * asks the server for the authentication type and either shows the login dialog or signs in with
 * OS credentials; IsLogIn chains connect and login when no session exists. When connecting throws,
 * oTools is set to null, so the next Login or IsLogIn connects again.
 */
using System;
using System.Windows.Forms;

using System.Data;

using WBizLogics;
using Shared;

using System.IO;

namespace WrenchoutLookAddIn
{
    /// <summary>
    /// Wrench connection class which does the login the connects to wrench server.
    /// </summary>
    class cWrenchConnection
    {

        #region Members..
        /// <summary>
        /// Passed as-is to Tools.LoadFilesIcons at the end of a successful connect, so it must be
        /// assigned before ConnectToWrenchSrv runs.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages32;
        /// <summary>
        /// Tools present connection.
        /// </summary>
        Tools oTools = null;


        /// <summary>
        /// Login dialog used by the normal and combined authentication paths; the OS-only path
        /// creates its own local form instead.
        /// </summary>
        Utilities.frmLogin wndLogin = null;

        #endregion

        #region Accessors..

        /// <summary>
        /// Static, so one reference is shared by every instance of this class.
        /// </summary>
        public static frmDownloadManager ofrmDownloadManager = null;


        /// <summary>
        /// Login id. 
        /// </summary>
        public string sLoginId
        {
            get
            {
                // Delegates straight to the shared Tools, so oTools must be non-null before this
                // property is used.
                return oTools.sLogin_ID;
            }
            set
            {
                oTools.sLogin_ID = value;
            }


        }

        /// <summary>
        /// Login name. 
        /// </summary>
        public string sLogName
        {
            // Like sLoginId, this reads and writes through oTools and needs it to be set.
            get { return oTools.LoginName; }
            set { oTools.LoginName = value; }
        }

        /// <summary>
        /// True is already used to login.
        /// </summary>
        public bool bAlreadyLogined { get; set; }

        /// <summary>
        /// Config file path
        /// </summary>
        public string sConfigPath { get; set; }

        /// <summary>
        /// Flag to know if connection was successful or not. 
        /// </summary>
        public bool InilializationSuccess { get; set; }

        #endregion

        #region Methods...

        /// <summary>
        /// Constructor that needs an referene of Wrench Tools.
        /// </summary>
        /// <param name="rTools"></param>
        public cWrenchConnection(ref Tools rTools)
        {
            // Only the reference is stored; if ConnectToWrenchSrv later replaces or nulls oTools,
            // the caller's own variable is not changed.
            oTools = rTools;
         

        }

        /// <summary>
        /// Connects to wrench server.
        /// </summary>
        /// <param name="sErr">Error if any</param>
        /// <returns>Returns 1 of success and -1 on error</returns>
        public int ConnectToWrenchSrv(ref string sErr)
        {
            // The ReadData and Decrypt results stored here along the way are overwritten; the
            // method returns 1 only when the try block reaches its end, and -1 on a missing file
            // or an exception.
            int iRet = -1;
            sErr = "";
            string sPath = "";

            string sProxyURL_MSG_Return = "";

            string sProxyUser_MSG_Return = "";
            string sProxyPassword_MSG_Return = "";


            // This string is used to store the encrypted URLs from the INI file
            string strURL = string.Empty;
            string sServerURL_DE = string.Empty;
            string sProxyURL_DE = string.Empty;
            string sProxyUser_DE = string.Empty;
            string sProxyPassword_DE = string.Empty;


            try
            {
                // Creating Tools on demand lets this method run again after a failed connect has
                // set oTools to null.
                if (oTools == null)
                {
                    oTools = new Tools();
                }

                oTools.ApplicationName = "Wrench Enterprise";

                //Checking the presence of config file...
                sPath = sConfigPath;
                // A missing config file returns -1 with the text in sErr and shows no message box,
                // leaving the report to the caller.
                if (!System.IO.File.Exists(sPath))
                {
                    sErr = "Configuration file is missing\u00A0";
                    return -1;
                }

                sErr = string.Empty;

                #region 1. Read the Server Proxy URL store in configuration file


                // Server URL
                iRet = Manager.ReadData("SERVER", "SERVER_URL", ref strURL, sPath, ref sErr);
                // An unreadable server URL only raises a warning; execution goes on, and the empty
                // value is warned about again after decryption.
                if (iRet != 1)
                {
                    System.Windows.Forms.MessageBox.Show("Configuration URL is missing", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }

                // Proxy URL
                Writelog("Before Read Servers....");
                // Proxy keys are read without checking the result; a missing key leaves the string
                // empty, and its error text only reaches the log.
                iRet = Manager.ReadData("SERVER", "PROXY_URL", ref sProxyURL_MSG_Return, sPath, ref sErr);

                Writelog("ConnectToWrenchServer(), Read Proxy URL [ProxyUrl='" + sProxyURL_MSG_Return + "' ,Error:'" + sErr + "' ]");

                //Proxy user
                iRet = Manager.ReadData("SERVER", "PROXY_USER_NAME", ref sProxyUser_MSG_Return, sPath, ref sErr);

                Writelog("ConnectToWrenchServer(), Read PROXY_USER_NAME [PROXY_USER_NAME='" + sProxyUser_MSG_Return + "' ,Error:'" + sErr + "' ]");

                //Proxt Password
                iRet = Manager.ReadData("SERVER", "PROXY_PASSWORD", ref sProxyPassword_MSG_Return, sPath, ref sErr);

                // The password value is written to the log as asterisks, so only the error text is
                // recorded.
                Writelog("ConnectToWrenchServer(), Read PROXY_PASSWORD [PROXY_PASSWORD='***' ,Error:'" + sErr + "' ]");


                #endregion


                #region 2.  Decrypt the encrypted URL 


                // Decrypt the server URL stored in the INI File.
                iRet = Cryptography.Decrypt_String(strURL, ref sServerURL_DE, ref sErr);

                // All steps share sErr, and each call overwrites it, so the log line after each
                // call is the only record of that step's error.
                Writelog("ConnectToWrenchServer(), decrypt sServerURL_DE [sServerURL_DE='" + sServerURL_DE + "' ,Error:'" + sErr + "' ]");




                // Decrypt Proxy URL
                iRet = Cryptography.Decrypt_String(sProxyURL_MSG_Return, ref sProxyURL_DE, ref sErr);

                Writelog("ConnectToWrenchServer(), decrypt sProxyURL_DE [sProxyURL_DE='" + sProxyURL_DE + "' ,Error:'" + sErr + "' ]");


                //Decrypt ProxyUser 
                iRet = Cryptography.Decrypt_String(sProxyUser_MSG_Return, ref sProxyUser_DE, ref sErr);
                Writelog("ConnectToWrenchServer(), decrypt sProxyUser_DE [sProxyUser_DE='" + sProxyUser_DE + "' ,Error:'" + sErr + "' ]");

                //Decrypte ProxyPassword
                iRet = Cryptography.Decrypt_String(sProxyPassword_MSG_Return, ref sProxyPassword_DE, ref sErr);
                Writelog("ConnectToWrenchServer(), decrypt sProxyPassword [sProxyPassword='***' ,Error:'" + sErr + "' ]");


                // remove null char
                sServerURL_DE = sServerURL_DE.Replace("\0", "");

                sProxyURL_DE = sProxyURL_DE.Replace("\0", "");


                sProxyUser_DE = sProxyUser_DE.Replace("\0", "");

                sProxyPassword_DE = sProxyPassword_DE.Replace("\0", "");



                // if it is http with '\' replace '\' to '/'
                if (sServerURL_DE.Contains(@"http:\\"))
                {
                    sServerURL_DE = sServerURL_DE.Replace(@"\", "/");
                }

                if (sProxyURL_DE.Contains(@"http:\\"))
                {
                    sProxyURL_DE = sProxyURL_DE.Replace(@"\", "/");
                }

                // The same backslash rule is applied to the proxy user name and password text.
                if (sProxyUser_DE.Contains(@"http:\\"))
                {
                    sProxyUser_DE = sProxyUser_DE.Replace(@"\", "/");
                }

                if (sProxyPassword_DE.Contains(@"http:\\"))
                {
                    sProxyPassword_DE = sProxyPassword_DE.Replace(@"\", "/");
                }

                // URL Argumet path error chedck
                if (sServerURL_DE.Trim().Equals(""))
                {
                    // An empty server URL only produces a warning; the method still continues and
                    // can return 1.
                    System.Windows.Forms.MessageBox.Show("Invalid target server specified in configuration file.  Please contact your administrator", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }



                #endregion


                #region 3.  Initlise the Tools Class from shared


                // The decrypted values must be in Tools before Initilise is called further down.
                oTools.ServerURL = sServerURL_DE;
                oTools.ProxyURL = sProxyURL_DE;
                oTools.ProxyUserName = sProxyUser_DE;
                oTools.ProxyPassword = sProxyPassword_DE;

                // The value returned by GetMAC_ID is stored as SloginID.
                string sLocMAC = oTools.GetMAC_ID();
                oTools.SloginID = sLocMAC;


                // De register first to avoid multiple registering
                try
                {
                    // Removing before adding keeps exactly one ShowProjects handler even when this
                    // method runs again on the same Tools; removing a handler that is not attached
                    // does nothing.
                    oTools.oOpenProject -= new Tools.OpenProject(ShowProjects);
                    oTools.oOpenProject += new Tools.OpenProject(ShowProjects);

                }
                catch
                {

                }
               

                // The interface object and the application paths are set only the first time,
                // while Tools has no show object yet.
                if (oTools.oIShowObj == null)
                {
                    cInterfaceImpl oInterface = new cInterfaceImpl(ref oTools);
                    oTools.oIShowObj = oInterface;

                    try
                    {
                        // For example C:\Addin\cfg.ini gives C:\Addin; for a file at a drive root
                        // such as C:\cfg.ini it gives C:\, and the trailing backslash is trimmed
                        // to C:.
                        var spath = System.IO.Path.GetDirectoryName(sPath);
                        if (spath.EndsWith(@"\"))
                        {
                            spath = spath.Substring(0, spath.Length - 1);
                        }
                        Writelog("Path=" + spath);

                        oTools.ApplicationPath = spath;
                        // The local user data path is pointed at the system temp folder.
                        oTools.LocalUserAppDataPath =
                      System.IO.Path.GetTempPath();

                    }
                    catch (Exception e)
                    {
                        Writelog("Error spath=" + e.Message);
                    }


                }

                Writelog("ConnectToWrenchServer(), AssignInterfaces");



                #endregion


                #region 4. Read Local Server from ini file
                try
                {
                    // If LOCAL_SERVER cannot be read, the local server id stays 1.
                    int iLocTempId = 1;
                    string sLocId = "-1";

                    Writelog("ConnectToWrenchServer(), Going To ReadLocal Server");
                    // Convert.ToInt32 throws on text such as "abc"; the catch shows sErr, and
                    // LocalServerID keeps whatever value it had before.
                    if (Manager.ReadData("OPTIONS", "LOCAL_SERVER", ref sLocId, sPath, ref sErr) == 1)
                        iLocTempId = Convert.ToInt32(sLocId);

                    Writelog("ConnectToWrenchServer(), After Reading LOCAL_SERVER,Local Server="
                        + iLocTempId + ", Error: " + sErr);
                    oTools.LocalServerID = iLocTempId;
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Error:" + sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }

                Writelog("ConnectToWrenchServer(), Before initialize tools");

                // The order matters: settings and LocalServerID first, then Initilise, then the
                // gateway, control data and icons.
                oTools.Initilise();

                Writelog("ConnectToWrenchServer(), After initialize tools");


                CAccessGateway.Initialise(WBizLogics.CEnum.AppLocation.OutlookAddIn, ref oTools);

                //Added to read control and display texts.
                oTools.ReadAndPopulateControlData();

                //Load the icons
                oTools.LoadFilesIcons(imgImages32);

                iRet = 1;
                // The flag is only ever set to true here; a failed call leaves it at its previous
                // value.
                InilializationSuccess = true;

                #endregion

            }
            catch (Exception e)
            { 
                // The application name is read before oTools is cleared; clearing it makes the
                // next Login or IsLogIn call connect again.
                string sAppName = oTools != null ? oTools.ApplicationName : "Wrench Enterprise";
                oTools = null;
                System.Windows.Forms.MessageBox.Show("\u00A0Unexpected error while fetching data from configuration file: " + e.Message, sAppName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                iRet = -1;

            }
            return iRet;

        }

        /// <summary>
        /// Login to Wrench.
        /// </summary>
        /// <param name="rsLoginName">Login name</param>
        /// <returns>Returns Success if no error or else Failure</returns>
        public CEnumerator.ReturnCode Login(ref string rsLoginName)
        {
            // Failure by default; it becomes Success only when Tools reports a non-empty LoginName
            // after the chosen login path.
            CEnumerator.ReturnCode oRetCode = CEnumerator.ReturnCode.Failure;

            string[] saFields = null;
            string sMACId = string.Empty;
            string sMACLoginName = string.Empty;
            string sMACPassword = string.Empty;
            DataSet oDataset = new DataSet();
            int iAuthenticationType = 0;
            string sErr = string.Empty;
            int itype = 0;


            try
            {
                // Connects only when there is no Tools yet; any connect failure shows the
                // missing-config text, whatever the real cause.
                if (oTools == null && ConnectToWrenchSrv(ref sErr) != 1)
                {
                    System.Windows.Forms.MessageBox.Show("Configuration file is missing\u00A0", oTools != null ? oTools.ApplicationName : "Wrench Enterprise", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    oRetCode = CEnumerator.ReturnCode.Failure;
                    return oRetCode;
                }

                #region Get Authentication Type

                saFields = new string[1];
                // The field array holds one entry in the form GetData expects, a prefix followed
                // by the SQL text.
                saFields[0] = "*,SELECT AUTHENTICATION_TYPE FROM SYS_CONFIG";

                // A failed query only shows its message; iAuthenticationType then stays 0, so the
                // normal login dialog is used.
                if (oTools.GetData(oTools.Native, saFields, ref oDataset, ref sErr) != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }

                if (oDataset != null && oDataset.Tables.Count > 0 && oDataset.Tables[0].Rows.Count > 0)
                {
                    if (oDataset.Tables[0].Rows[0]["AUTHENTICATION_TYPE"] != DBNull.Value)
                    {
                        // A null or non-numeric value leaves iAuthenticationType at 0, which
                        // selects normal login.
                        int.TryParse(oDataset.Tables[0].Rows[0]["AUTHENTICATION_TYPE"].ToString(), out iAuthenticationType);
                    }
                }
                #endregion

                #region Process Login based on Authentication Type

                // 0 is normal login, 1 is OS authentication and 2 is both; any other value skips
                // every branch, and the method then fails unless LoginName was already set.
                if (iAuthenticationType == 0)  // Normal Login
                {

                    oTools.AuthenticationType = 0;
                    #region UI Logic

                    wndLogin = new Utilities.frmLogin(ref oTools);
                    wndLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                    wndLogin.IsCalledFromPlugIn = 1;
                    wndLogin.IsCalledFromPlugInOutlook = 1;
                    wndLogin.PlugInConfigpath = this.sConfigPath;
                    // The dialog is modal; once it closes, the result is judged from
                    // oTools.LoginName below.
                    wndLogin.ShowDialog();
                    wndLogin.Dispose();

                    #endregion

                }
                else if (iAuthenticationType == 1) //OS Authentication based
                {
                    oTools.LDAPAuthentication = false;
                    // As used here, ValidateAuthentication returns -1 to abort with a message, 0
                    // to show the dialog, or 1 to log in automatically with the credentials it
                    // returned.
                    itype = oTools.ValidateAuthentication(ref sMACId, ref sMACLoginName, ref sMACPassword, ref sErr);

                    if (itype == -1)
                    {
                        System.Windows.Forms.MessageBox.Show("Windows authentication failed, please contact your administrator", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return oRetCode;
                    }

                    Utilities.frmLogin ofrmLogin = new Utilities.frmLogin(ref oTools);

                    if (itype == 0)
                    {
                        oTools.AuthenticationType = 1;
                        #region UI Logic

                        ofrmLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                        ofrmLogin.IsCalledFromPlugIn = 1;
                        ofrmLogin.IsCalledFromPlugInOutlook = 1;
                        ofrmLogin.PlugInConfigpath = this.sConfigPath;
                        ofrmLogin.ShowDialog();
                        ofrmLogin.Dispose();

                        #endregion

                    }
                    else if (itype == 1)   // Given Oauth ID's match with Existing
                    {
                        oTools.AuthenticationType = 1;
                        ofrmLogin.AutoLogin = 1;
                        ofrmLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                        // Auto-login runs the form's Login directly with the credentials from
                        // ValidateAuthentication, without showing the dialog.
                        ofrmLogin.Login(sMACId, sMACPassword, sMACLoginName, ref sErr);
                    }
                }
                else if (iAuthenticationType == 2) // Both  Nomal And OS Authentication based
                {
                    oTools.LDAPAuthentication = false;
                    itype = oTools.ValidateAuthentication(ref sMACId, ref sMACLoginName, ref sMACPassword, ref sErr);
                    wndLogin = new Utilities.frmLogin(ref oTools);

                    // In combined mode an OS failure (-1) falls back to the dialog instead of
                    // aborting, unlike mode 1.
                    if (itype == -1  || itype == 0)
                    {
                        oTools.AuthenticationType = 2;
                        wndLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                        wndLogin.IsCalledFromPlugIn = 1;
                        wndLogin.IsCalledFromPlugInOutlook = 1;
                        wndLogin.PlugInConfigpath = this.sConfigPath;
                        wndLogin.ShowDialog();
                        wndLogin.Dispose();

                    }
                    else if (itype == 1)   // Given Oauth ID's match with Existing
                    {
                        wndLogin.AutoLogin = 1;
                        oTools.AuthenticationType = 2;
                        wndLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                        wndLogin.Login(sMACId, sMACPassword, sMACLoginName, ref sErr);
                    }
                }

                #endregion

                // Success is decided by whether a login name was set, not by any result from the
                // form.
                if (oTools.LoginName.ToString() == string.Empty)
                {
                    return oRetCode;
                }

                rsLoginName = oTools.LoginName.ToString();
                sLoginId = oTools.sLogin_ID;

                sMACId = rsLoginName;
                oRetCode = CEnumerator.ReturnCode.Success;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Unexpected error during login. ERROR : " + ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return (oRetCode);

        }


        /// <summary>
        /// Handler for Tools.oOpenProject, registered in ConnectToWrenchSrv; it opens an order
        /// window for a project or a transmittal dialog for a transmittal, and ignores any other
        /// object type.
        /// </summary>
        private void ShowProjects(object sender, ToolsProjectArgs oProjectArg)
        {
            int iObjectId = 0;
            bool bRes = true;
            string sObjectName = string.Empty;
            Enumerators.Objects eObject = Enumerators.Objects.None;
            iObjectId = oProjectArg.iProjectId;
            eObject = oProjectArg.eObType;
            sObjectName = oProjectArg.sOrderName;

            if (eObject == Enumerators.Objects.Project)
            {
                WorkOrder.frmOrder frmOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                if (frmOrder != null)
                {
                    frmOrder = new WorkOrder.frmOrder(ref oTools, "Explorer");
                }

                // The title is "Project-" plus the order name, e.g. "Project-Bridge", and it is
                // passed to UIOperations.Load together with the form.
                frmOrder.Text = "Project" + "-" + sObjectName;
                frmOrder.iProjectId = iObjectId;
                frmOrder.iCallFromWBS = 1;
                UIOperations.Load(frmOrder.Text, frmOrder, ref bRes);

                // The project window opens modeless, while the transmittal below opens modally.
                frmOrder.Show();
            }
            else if (eObject == Enumerators.Objects.Transmittal)
            {
                UIOperations op = new UIOperations();
                op.DisposeExistingTransForm("Document Transmittal");

                op = null;
                Transmittal.frmTransmittal frmTransmittal;

                frmTransmittal = new Transmittal.frmTransmittal(ref oTools, iObjectId);
                frmTransmittal.StartPosition = FormStartPosition.CenterScreen;
                frmTransmittal.iCalledDirectly = 1;
                // iCalledDirectly is set and the form is centred before this modal call blocks
                // until the dialog closes.
                frmTransmittal.ShowDialog();
            }
        }

        /// <summary>
        /// Used to check if login already done.
        /// </summary>
        /// <param name="sErr">Error if any</param>
        /// <returns>True is already log is in</returns>
        public bool IsLogIn(ref string sErr)
        {
            string sLoginName = string.Empty;
            bool bRet = false;

            sErr = string.Empty;
            try
            {
                // With no Tools, it connects and then logs in; with Tools, an empty sLogin_ID
                // triggers login, and a non-empty one counts as logged in without contacting the
                // server.
                if (oTools == null)
                {
                    if (ConnectToWrenchSrv(ref sErr) > 0)
                    {
                        if (Login(ref sLoginName) == CEnumerator.ReturnCode.Success)
                        {
                            bRet = true;
                        }
                    }
                }
                else
                {
                    // A null sLogin_ID throws here; the catch turns that into a false result with
                    // the message in sErr.
                    if (oTools.sLogin_ID.Length == 0)
                    {
                        if (Login(ref sLoginName) == CEnumerator.ReturnCode.Success)
                        {
                            bRet = true;
                        }
                    }
                    else
                    {
                        bRet = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from connect or login is reported through sErr with a false return
                // value.
                sErr = ex.Message;
            }

            return bRet;
        }

        private void HandleLoginWindowLoadEvent(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }



        /// <summary>
        /// Log generation for testing purpose...
        /// </summary>
        /// <param name="sMsg">Message to be written</param>
        private void Writelog(string sMsg)
        {
            try
            {
                // Each entry is framed by a timestamp header and an End footer so that appended
                // entries stay apart.
                sMsg = "\r\n====================" + DateTime.Now.ToString() + "===================\r\n" +
                   sMsg +
                   "\r\n====================End=====================";

                // The entry goes to the add-in's base directory and to the config file's folder;
                // if sConfigPath is null, Path.Combine throws, so the second write is skipped
                // silently while the first has already been done.
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Log_Gotoobject.txt"),
                 sMsg);

                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sConfigPath), "Log_Gotoobject.txt"),
                  sMsg);



            }
            catch
            {
            }
        }

        #endregion

    }
}
