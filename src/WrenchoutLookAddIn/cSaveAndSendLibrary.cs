/*
 * Sets up one shared Shared.Tools instance from a configuration file found through the registry,
 * signs the user in, and then runs database queries and file copies for the add-in on that
 * instance. The constructor calls InitialiseTools, which reads the registry path, locates
 * WrenchConfig.xml, decrypts the server and proxy settings and initialises the Tools and access
 * gateway. The constructor then hands the same Tools object back to the caller by ref. Login must
 * succeed before the query methods are useful, because they embed oTools.LoginName or depend on
 * the server connection it sets up. Failures are reported either in message boxes or as strings
 * added to a caller's list, and results come back as 1/-1 or as CEnumerator.ReturnCode values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

using Shared;

using WBizLogics;

using Utilities;

using Document;

using DevExpress.XtraEditors;

using System.Drawing;

namespace WrenchoutLookAddIn
{
    internal class cSaveAndSendLibrary
    {

        /// <summary>
        /// Static title used in message boxes raised from catch blocks, where
        /// oTools.ApplicationName may not be usable.
        /// </summary>
        public static string ApplicationName = "Wrench Enterprise";

        private Shared.Tools oTools = null;

        public static bool ForCheckoutFlag = false;
        public static bool ForViewFlag = false;

        public static frmDownloadManager ofrmDownloadManager = null;

        /// <summary>
        /// Set to a non-empty text by InitialiseTools when WrenchConfig.xml cannot be found, and
        /// cleared when it exists; Login refuses to continue while it is non-empty.
        /// </summary>
        public string sErrorConfig = string.Empty;
        public string sLoginName = string.Empty;

        public string sFileType
        {
            get { return sFile_Type; }
            set { sFile_Type = value; }
        }

        /// <summary>
        /// This property and the next two read and write straight through to oTools, so they throw
        /// NullReferenceException if used while oTools is null.
        /// </summary>
        public string sLoginId
        {
            get { return oTools.sLogin_ID; }
            set { oTools.sLogin_ID = value; }
        }

        public string sLogName
        {
            get { return oTools.LoginName; }
            set { oTools.LoginName = value; }
        }

        public int iServerId
        {
            get { return oTools.ServerID; }
            set { oTools.ServerID = value; }
        }

        private string sFile_Type = string.Empty;
        private string sLogin_Id = string.Empty;

        private Utilities.frmLogin wndLogin = null;

        /// <summary>
        /// Evaluated by the field initialiser, before the constructor body runs, so it is ready
        /// when the constructor derives ApplicationPath from it.
        /// </summary>
        private string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);

        /// <summary>
        /// The caller's roTools is overwritten with this object's own Tools, so the caller and this
        /// class share one instance from then on; any value passed in is ignored.
        /// </summary>
        public cSaveAndSendLibrary(ref Shared.Tools roTools)
        {
            InitialiseTools();

            oTools.ApplicationPath = path.Replace(@"file:\", "");

            if (!Directory.Exists(oTools.ApplicationPath + @"\WRENCH TEMP"))
                Directory.CreateDirectory(oTools.ApplicationPath + @"\WRENCH TEMP");

            // GetTempPath ends with a separator, so this gives a path such as
            // "...\Temp\WRENCHTEMP"; CopyFileToTempFolder builds its Attachment folder under it.
            oTools.LocalUserAppDataPath = System.IO.Path.GetTempPath() + "WRENCHTEMP";

            roTools = oTools;
        }


        /// <summary>
        /// Returns Success only when oTools.LoginName is non-empty after the authentication branch
        /// has run, and copies that name into rsLoginName.
        /// </summary>
        public CEnumerator.ReturnCode Login(ref string rsLoginName)
        {
            CEnumerator.ReturnCode oReturn = CEnumerator.ReturnCode.Failure;

            string[] arrCmdDlg = null;
            string sUserName = string.Empty;
            string sPassWord = string.Empty;
            string sPath = string.Empty;

            DataSet oDS = new DataSet();
            string sError = string.Empty;
            int iAuthType = 0;
            int iResult = 0;

            try
            {

                if (oTools == null)
                {
                    InitialiseTools();
                }

                // sErrorConfig is filled by InitialiseTools, so a missing config file stops the
                // login before any database call is attempted.
                if (sErrorConfig != string.Empty)
                {
                    MessageBox.Show("Configuration file is missing\u00A0", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    oReturn = CEnumerator.ReturnCode.Failure;
                    return oReturn;
                }

                arrCmdDlg = new string[1];
                arrCmdDlg[0] = "*,SELECT AUTHENTICATION_TYPE FROM SYS_CONFIG";

                // A failed query only shows its error; execution continues with iAuthType still 0,
                // so the dialog-based login below is used.
                if (oTools.GetData(oTools.Native, arrCmdDlg, ref oDS, ref sError) != 1)
                {
                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // When there are no rows, the value is DBNull or the text is not numeric,
                // iAuthType stays 0. Any value other than 0, 1 or 2 skips every branch and fails
                // at the LoginName check.
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    if (oDS.Tables[0].Rows[0]["AUTHENTICATION_TYPE"] != DBNull.Value)
                    {
                        int.TryParse(oDS.Tables[0].Rows[0]["AUTHENTICATION_TYPE"].ToString(), out iAuthType);
                    }
                }

                if (iAuthType == 0)
                {
                    oTools.AuthenticationType = 0;
                    wndLogin = new Utilities.frmLogin(ref oTools);
                    // The Load handler is attached before ShowDialog so it runs as the form opens;
                    // it reads wndLogin, not sender, which is why wndLogin must hold the form
                    // being shown.
                    wndLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                    wndLogin.IsCalledFromPlugIn = 1;
                    wndLogin.ShowDialog();
                    wndLogin.Dispose();
                }
                else if (iAuthType == 1)
                {
                    oTools.LDAPAuthentication = false;
                    // iResult drives the branch: -1 aborts with a warning, 0 shows the login
                    // dialog, and 1 logs in directly with the values returned through the ref
                    // arguments.
                    iResult = oTools.ValidateAuthentication(ref sUserName, ref sPath, ref sPassWord, ref sError);
                    if (iResult == -1)
                    {
                        MessageBox.Show("Windows authentication failed, please contact your administrator", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return oReturn;
                    }
                    // Assigned to both variables so that HandleLoginWindowLoadEvent, which reads
                    // wndLogin, works on this same form.
                    Utilities.frmLogin frm = wndLogin = new Utilities.frmLogin(ref oTools);
                    if (iResult == 0)
                    {
                        oTools.AuthenticationType = 1;
                        frm.ShowDialog();
                        frm.Dispose();
                    }
                    else if (iResult == 1)
                    {
                        oTools.AuthenticationType = 1;
                        frm.AutoLogin = 1;
                        frm.Load += HandleLoginWindowLoadEvent;
                        // In this branch no dialog is shown and the form is not disposed; the
                        // outcome is judged only by LoginName below.
                        frm.Login(sUserName, sPassWord, sPath, ref sError);
                    }
                }
                else if (iAuthType == 2)
                {
                    oTools.LDAPAuthentication = false;
                    iResult = oTools.ValidateAuthentication(ref sUserName, ref sPath, ref sPassWord, ref sError);

                    wndLogin = new Utilities.frmLogin(ref oTools);

                    // Unlike the branch above, a result of -1 here falls back to the interactive
                    // dialog instead of aborting.
                    if (iResult == -1 || iResult == 0)
                    {
                        oTools.AuthenticationType = 2;
                        wndLogin.ShowDialog();
                        wndLogin.Dispose();
                    }
                    else if (iResult == 1)
                    {
                        wndLogin.AutoLogin = 1;
                        oTools.AuthenticationType = 2;
                        wndLogin.Load += new EventHandler(HandleLoginWindowLoadEvent);
                        wndLogin.Login(sUserName, sPassWord, sPath, ref sError);
                    }
                }

                // This is the single success test for every branch, so whatever the dialog or
                // direct login does must leave LoginName set for Login to return Success.
                if (oTools.LoginName.ToString() == string.Empty)
                {
                    return oReturn;
                }

                rsLoginName = oTools.LoginName.ToString();

                sLoginId = oTools.sLogin_ID;
                sUserName = rsLoginName;
                oReturn = CEnumerator.ReturnCode.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unexpected error during login. ERROR : " + ex.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return oReturn;
        }
        /// <summary>
        /// Reads the value named KeyName under HKLM\Software\WrenchSolutions\PlugInPath. Returns
        /// null with a warning when the root key is absent, null silently when PlugInPath is
        /// absent, and null when the value is missing. A non-string value makes the cast throw,
        /// which is caught and reported.
        /// </summary>
        public string ReadRegistry(string KeyName)
        {
            string sSubKey = "PlugInPath";

            string sRegKey = "Software\\WrenchSolutions";

            try
            {
                Microsoft.Win32.RegistryKey wrOpenKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sRegKey);

                if (wrOpenKey == null)
                {
                    MessageBox.Show("Failed to start Plug In.\nThere is no path available in registry like '" + sRegKey + "'", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                Microsoft.Win32.RegistryKey key = wrOpenKey.OpenSubKey(sSubKey);

                if (key == null) return null;

                return (string)key.GetValue(KeyName);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "Reading registry " + KeyName.ToUpper(), "Wrench PlugIn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Fills oTools in a fixed order: registry path, config file, decrypted server and proxy
        /// settings, MAC id, interface object, local server id, and then the three initialisation
        /// calls. Those calls come last so they see the connection settings already assigned. An
        /// early return leaves oTools created but unconfigured.
        /// </summary>
        public void InitialiseTools()
        {
            int iResult = -1;
            int iIndex = -1;
            string sErr = "";

            string sPath = "";
            string sServerURLEnc = "";
            string sProxyServerEnc = "";
            string sProxyUserEnc = "";
            string sProxyPwdEnc = "";

            string sServerURL = "";
            string sProxyServer = "";
            string sProxyUser = "";
            string sProxyPwd = "";

            string smac = string.Empty;
            try
            {
                // oTools is created before anything can fail, so ReadRegistry's warning and later
                // callers always have an instance, even when configuration stops early.
                if (oTools == null)
                    oTools = new Shared.Tools();

                oTools.ApplicationName = "Wrench Enterprise";

                // Read the path to find configuration file
                sPath = ReadRegistry("PATH");

                if (sPath == null)
                {
                    return;
                }

                // for network path
                if (sPath.EndsWith(@"\\"))
                {
                    iIndex = sPath.LastIndexOf(@"\\");
                    sPath = sPath.Remove(iIndex);
                }

                // If ends with Folder seperator //
                if (sPath.EndsWith(@"\"))
                    sPath += "WrenchConfig.xml";
                else
                    sPath += @"\WrenchConfig.xml";


                // The early return skips every later setting, so ServerURL, proxy values and the
                // gateway stay unset; Login detects this through sErrorConfig.
                if (!System.IO.File.Exists(sPath))
                {
                    sErrorConfig = "Configuration file is missing\u00A0";
                    return;
                }
                else
                {
                    sErrorConfig = string.Empty;
                }
                iResult = Shared.Manager.ReadData("SERVER", "SERVER_URL", ref sServerURLEnc, sPath, ref sErr);

                // Only a failed SERVER_URL read is reported; the three proxy reads below ignore
                // their result and may leave empty strings.
                if (iResult != 1)
                {
                    MessageBox.Show("Configuration URL is missing", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                iResult = Shared.Manager.ReadData("SERVER", "PROXY_URL", ref sProxyServerEnc, sPath, ref sErr);
                iResult = Shared.Manager.ReadData("SERVER", "PROXY_USER_NAME", ref sProxyUserEnc, sPath, ref sErr);
                iResult = Shared.Manager.ReadData("SERVER", "PROXY_PASSWORD", ref sProxyPwdEnc, sPath, ref sErr);


                iResult = Shared.Cryptography.Decrypt_String(sServerURLEnc, ref sServerURL, ref sErr);
                iResult = Shared.Cryptography.Decrypt_String(sProxyServerEnc, ref sProxyServer, ref sErr);
                iResult = Shared.Cryptography.Decrypt_String(sProxyUserEnc, ref sProxyUser, ref sErr);
                iResult = Shared.Cryptography.Decrypt_String(sProxyPwdEnc, ref sProxyPwd, ref sErr);


                // Decrypted text can carry NUL padding, which is stripped so the values compare
                // and concatenate as plain strings.
                sServerURL = sServerURL.Replace("\0", "");
                sProxyServer = sProxyServer.Replace("\0", "");
                sProxyUser = sProxyUser.Replace("\0", "");
                sProxyPwd = sProxyPwd.Replace("\0", "");

                if (sServerURL.Contains(@"http:\\"))
                {
                    sServerURL = sServerURL.Replace("\\", "/");
                }

                if (sProxyServer.Contains(@"http:\\"))
                {
                    sProxyServer = sProxyServer.Replace("\\", "/");
                }

                if (sProxyUser.Contains(@"http:\\"))
                {
                    sProxyUser = sProxyUser.Replace("\\", "/");
                }

                if (sProxyPwd.Contains(@"http:\\"))
                {
                    sProxyPwd = sProxyPwd.Replace("\\", "/");
                }

                // An empty URL only warns; initialisation continues and the empty value is still
                // stored in ServerURL.
                if (sServerURL.Trim().Equals(""))
                {
                    MessageBox.Show("Invalid target server specified in configuration file.  Please contact your administrator", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                oTools.ServerURL = sServerURL;
                oTools.ProxyURL = sProxyServer;
                oTools.ProxyUserName = sProxyUser;
                oTools.ProxyPassword = sProxyPwd;

                smac = oTools.GetMAC_ID();

                // The machine's MAC id is stored as SloginID, which is separate from the sLogin_ID
                // that the sLoginId property exposes.
                oTools.SloginID = smac;

                cInterfaceImpl oInterfaceImpl = new cInterfaceImpl(ref oTools);

                oTools.oIShowObj = oInterfaceImpl;

                try
                {
                    // LocalServerID defaults to 1 when the LOCAL_SERVER entry cannot be read. A
                    // non-numeric entry makes Convert.ToInt32 throw, which this inner catch
                    // reports, and LocalServerID is then left unassigned.
                    int LocalServerId = 1;
                    string sLocalServerId = "-1";
                    if (Shared.Manager.ReadData("OPTIONS", "LOCAL_SERVER", ref sLocalServerId, sPath, ref sErr) == 1)
                        LocalServerId = Convert.ToInt32(sLocalServerId);

                    oTools.LocalServerID = LocalServerId;
                }
                catch
                {
                    MessageBox.Show("Error:" + sErr, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                oTools.Initilise();
                CAccessGateway.Initialise(CEnum.AppLocation.WrenchOutLook, ref oTools);
                oTools.ReadAndPopulateControlData();
            }
            catch (Exception ex)
            {
                MessageBox.Show("\u00A0Unexpected error while fetching data from configuration file: " + ex.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iResult = -1;
            }
        }

        /// <summary>
        /// Runs a one-row query on DOC_INFO and discards the data; only a GetData result of -1
        /// counts as Failure, so any other code returns Success.
        /// </summary>
        public CEnumerator.ReturnCode UpdateLastAccess()
        {
            try
            {
                DataSet oDataSet = new DataSet();
                string[] arrCmd = new string[1];
                string sError = string.Empty;
                int iResult = -1;

                arrCmd[0] = " *, Select top 1 IDOC_ID from DOC_INFO";

                iResult = oTools.GetData(oTools.Native, arrCmd, ref oDataSet, ref sError);
                if (iResult == -1)
                    return CEnumerator.ReturnCode.Failure;

                return CEnumerator.ReturnCode.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return CEnumerator.ReturnCode.Failure;
            }
        }

        /// <summary>
        /// sFileName must contain a backslash, because the Substring call runs before the try block
        /// and would throw to the caller when LastIndexOf returns -1.
        /// </summary>
        public CEnumerator.ReturnCode AddNewDocument(string sFileName, ref string rDoc_No, ref int rSheetNo, ref int iCurrentDocID)
        {
            CEnumerator.ReturnCode oReturn = CEnumerator.ReturnCode.Failure;
            Document.frmAddDocument oAddDocument = null;
            string sPermission = string.Empty;
            string sPath = string.Empty;
            int Index = sFileName.LastIndexOf(@"\");
            sPath = sFileName.Substring(0, Index);
            try
            {
                Enumerators.AddFileType enFileType = Enumerators.AddFileType.NORMAL_FILE;

                Document.DocumentTools Document_Tools = new Document.DocumentTools(ref oTools);

                // The add dialog opens only when the permission check returns exactly 1; any other
                // result shows the no-permission warning.
                if (Document_Tools.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName.ToString(), false, out sPermission) == 1)
                {
                    oAddDocument = new Document.frmAddDocument(ref oTools, sFileName, enFileType);
                    oAddDocument.ShowDialog();

                    // The dialog signals a completed add by setting oTools.DOC_OPERATION to
                    // "SUCCESS"; cancelling or failing leaves the return at Failure and the ref
                    // outputs unchanged.
                    if (oTools.DOC_OPERATION == "SUCCESS")
                    {
                        rDoc_No = oAddDocument.DocumentNo;
                        rDoc_No = oAddDocument.DocumentNumber;
                        iCurrentDocID = oAddDocument.DocumentID;
                        oReturn = CEnumerator.ReturnCode.Success;
                    }
                }
                else
                {
                    MessageBox.Show("\u00A0You do not have permission to add document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unexpected error while adding document. ERROR : " + ex.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return oReturn;
        }

        public CEnumerator.ReturnCode AddAssociatedDoc(int iDocId, string sFileName, int iAssoType, ref List<string> rlError)
        {
            CEnumerator.ReturnCode oReturn = CEnumerator.ReturnCode.Failure;

            return oReturn;
        }


        /// <summary>
        /// Copies the file to LocalUserAppDataPath\Attachment under sChkOutFileName and returns 1,
        /// or -1 with sError set on any exception. sChkOutFilePath is redirected to the copy only
        /// when the copy is non-empty; a zero-length copy leaves the caller's original path.
        /// </summary>
        public int CopyFileToTempFolder(ref string sChkOutFilePath, string sChkOutFileName, ref string sError)
        {
            int iResult = -1;
            System.IO.FileStream fStream = null;

            sError = string.Empty;

            try
            {
                if (!Directory.Exists(oTools.LocalUserAppDataPath + @"\" + "Attachment"))
                {
                    Directory.CreateDirectory(oTools.LocalUserAppDataPath + @"\" + "Attachment");
                }

                // An earlier copy has its attributes reset to Normal before Delete, because a
                // read-only file cannot be deleted, and File.Copy without overwrite needs the
                // target gone.
                if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName))
                {
                    System.IO.File.SetAttributes(oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName, System.IO.FileAttributes.Normal);
                    System.IO.File.Delete(oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName);
                    System.IO.File.Copy(sChkOutFilePath, oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName);
                }
                else
                    System.IO.File.Copy(sChkOutFilePath, oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName);

                if (System.IO.File.Exists(oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName))
                {
                    fStream = System.IO.File.OpenRead(oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName);

                    if (fStream.Length > 0)
                    {
                        sChkOutFilePath = oTools.LocalUserAppDataPath + "\\Attachment\\" + sChkOutFileName;
                    }
                    fStream.Close();
                }
                iResult = 1;
            }
            catch (Exception ex)
            {
                // The exception message is matched as text, so any other failure, including a
                // missing source file, gets the generic copy message.
                if (ex.Message.Contains("it is being used by another process"))
                    sError = "The file checked-out to Temp Folder is open. Please close the file and try again.";
                else
                    sError = "Error while copying file to Temp Folder";
            }
            return iResult;
        }


        /// <summary>
        /// Builds a recursive CTE: the anchor picks nodes by OBJECT (iSpecifier 1, only
        /// LEVEL_NUMBER &gt; -1) or by one GENO_KEY (iSpecifier 2). Each recursion adds rows whose
        /// PARENT_GENO_KEY is already in the list, so the whole subtree below the anchor is
        /// collected. For example, with key 10 whose children are 11 and 12, the list holds 10, 11,
        /// 12 and their descendants.
        /// </summary>
        public int GetGeneologyList(int iSpecifier, int iValue, ref DataSet rdsGenealogy, ref List<string> rsMsg)
        {

            int iRetVal = -1;
            StringBuilder stSQLQuery = null;
            string sError = string.Empty;
            string[] cmdArr = new string[1];

            try
            {

                stSQLQuery = new StringBuilder();

                stSQLQuery.Append("*, WITH GENEALOGY_LIST (PARENT_GENO_KEY,GENO_KEY) AS (");
                switch (iSpecifier)
                {
                    case 1:
                        stSQLQuery.Append("SELECT PARENT_GENO_KEY,GENO_KEY FROM GENEALOGY WHERE LEVEL_NUMBER > -1 AND OBJECT=" + iValue);
                        break;
                    case 2: //GENO_KEY
                        stSQLQuery.Append("SELECT PARENT_GENO_KEY,GENO_KEY FROM GENEALOGY WHERE GENO_KEY=" + iValue);
                        break;
                    // Any other specifier throws; the catch adds the message and stack trace to
                    // rsMsg and the method returns -1.
                    default:
                        throw (new ArgumentException("Invalid Specifier"));
                } //switch

                stSQLQuery.Append(" UNION ALL ");

                stSQLQuery.Append("SELECT GENEALOGY.PARENT_GENO_KEY ,GENEALOGY.GENO_KEY FROM GENEALOGY INNER JOIN GENEALOGY_LIST ");
                stSQLQuery.Append("ON GENEALOGY_LIST.GENO_KEY= GENEALOGY.PARENT_GENO_KEY )");

                // The inner join with DP_LEVEL_DOC keeps only nodes that have a row there, and
                // DISTINCT removes duplicates that several DP_LEVEL_DOC rows or repeated paths
                // would produce.
                stSQLQuery.Append("SELECT DISTINCT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY,GENEALOGY.LEVEL_DESCRIPTION,GENEALOGY.LVL_CODE_DISP_STRING,SHEET_SIZE_ID,GENO_CORRES FROM (GENEALOGY_LIST INNER JOIN GENEALOGY ON GENEALOGY_LIST.GENO_KEY = GENEALOGY.GENO_KEY) INNER JOIN DP_LEVEL_DOC ON GENEALOGY.GENO_KEY= DP_LEVEL_DOC.GENO_KEY");

                cmdArr[0] = stSQLQuery.ToString();

                // Only -1 from GetData is treated as failure; any other code leads to the return
                // value 1.
                if (oTools.GetData(oTools.Native, cmdArr, ref rdsGenealogy, ref sError) == -1)
                {
                    iRetVal = -1;
                    return iRetVal;
                }

                iRetVal = 1;
            }
            catch (Exception ex)
            {
                rsMsg.Add(ex.Message);
                rsMsg.Add(ex.StackTrace.ToString());
            }
            finally
            {
                stSQLQuery = null;
            }

            return iRetVal;
        }

        /// <summary>
        /// Returns 1 only when GetData returns exactly 1; the login name goes through CompileSQL
        /// before being placed inside the N'...' literal.
        /// </summary>
        public int GetUserInformations(ref DataSet rdsUserDetails, ref List<string> rlError)
        {
            int iRetVal = -1;
            int iRes = -1;

            string sError = string.Empty;
            string[] arrCmdDlg = new string[1];

            string sFieldList = string.Empty;
            try
            {

                // prepare the sql query
                sFieldList = "LOGIN_NAME,PASSWORD,USER_NAME,EXT_MAIL_ID,DEFAULT_CHECK_OUT_PATH";
                arrCmdDlg[0] = "*, SELECT " + sFieldList + " FROM USER_MSTR WHERE LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                iRes = oTools.GetData(oTools.Native, arrCmdDlg, ref rdsUserDetails, ref sError);

                if (iRes == 1)
                {
                    iRetVal = 1;
                }
            }
            catch (Exception ex)
            {
                rlError.Add(ex.Message);
                rlError.Add(ex.StackTrace.ToString());
            }
            finally
            {
                sFieldList = null;
                // Runs on every call, on success or failure, because it sits in the finally block.
                System.GC.Collect();
            }

            return iRetVal;
        }

        /// <summary>
        /// Each WHERE ... = -1 is meant to match no rows, so the first tables come back with column
        /// structure but no data. Command 5 has no FROM and yields one row of empty-string columns.
        /// The tables are then named by position, which relies on GetData returning all seven in
        /// command order. Fewer tables make the indexing throw, which is caught, and the method
        /// returns -1.
        /// </summary>
        public int GetSchema(ref System.Data.DataSet rdsSchema, ref List<string> rlMsg)
        {
            int iRet = -1;
            string[] arrCmdToExecute = new string[7];
            string sError = string.Empty;
            DataTable oDataTable;
            int iSuccess = -1;

            try
            {
                arrCmdToExecute[0] = "*, SELECT * FROM DOC_INFO WHERE IDOC_ID = -1";
                arrCmdToExecute[1] = "*,SELECT * FROM DOC_CORRESPONDENCE WHERE IDOC_ID = -1";
                arrCmdToExecute[2] = "*,GET_CUSTOM_CHAR_DETAILS -1,0,''";
                arrCmdToExecute[3] = "*, SELECT LOV_ID,CHAR_ID,OBJECT,OBJECT_ID,OBJECT_REV_NO FROM CUSTOM_OBJECT_CHAR_LOV_VALUES WHERE OBJECT = -1";
                arrCmdToExecute[4] = "*, SELECT * FROM DOC_CORRESPONDENCE_DET WHERE CORR_ID = -1";
                arrCmdToExecute[5] = "*,SELECT ''CORRESPONDENCE_REF_NO,''IS_TASK_DOCUMENT,''ADD_AS_RELEASED, ''WF_TEAM_NAME,''WF_TEAM_ID,''ADD_WITHOUT_FILE,''IS_GUIDED,''IS_WORKFLOW,''FILE_PATH,''FILE_NAME,''TASK_NAME,''IS_SELECTED_TAB,''LCS_STATUS_CODE,''LINK_CREATION_MODE,''ASSO_DOC_TYPE,''IS_RECEIPT_NEED,''IS_CORRESPONDENCE,'' TASK_ID, '' SELECTED_LINK_TYPE,''INT_REVISION_NO,''REV_SERIES_ID,''IS_MAIL_SELECTED,''PARENT_CORRES_MAILID, '' PARENT_GROUP_CORRES_MAILID,''PARENT_MAIL_DIRECTION,''PARENT_GROUP_CAPTION,''OBJECT_ID,''CALLFOR_ORDER,''CORRESPONDENCE_ORDER_ID";
                arrCmdToExecute[6] = "*, SELECT * FROM DOC_REVISION_SERIES WHERE PK_REV_ID = -1";

                rdsSchema = new DataSet();
                iSuccess = oTools.GetData(oTools.Native, arrCmdToExecute, ref rdsSchema, ref sError);
                if (iSuccess != -1 && rdsSchema.Tables.Count > 0)
                {
                    rdsSchema.Tables[0].TableName = "DOC_INFO";
                    rdsSchema.Tables[1].TableName = "DOC_CORRESPONDENCE";
                    rdsSchema.Tables[2].TableName = "CUSTOM_OBJECT_CHAR_DETAILS";
                    rdsSchema.Tables[3].TableName = "CHAR_LOV";
                    rdsSchema.Tables[4].TableName = "DOC_CORRESPONDENCE_DET";
                    rdsSchema.Tables[5].TableName = "ADDITIONAL_VALUES";
                    rdsSchema.Tables[6].TableName = "DOC_REVISION_SERIES";

                    // Column names are stored exactly as written, trailing spaces included, so
                    // code that looks them up by name must use the same strings.
                    oDataTable = new DataTable("DOC_RELATIONS");

                    oDataTable.Columns.AddRange(new DataColumn[]{
                                                   new DataColumn("PARENT_IDOC_ID ", typeof(int)),
                                                   new DataColumn("CHILD_IDOC_ID ", typeof(int)),
                                                   new DataColumn("CHILD_VERSION_NO  ",typeof(int)),
                                                   new DataColumn("CHILD_REVISION_NO ", typeof(int)),
                                                   new DataColumn("CHILD_FILE_PATH  ", typeof(string)) });
                    rdsSchema.Tables.Add(oDataTable);


                    // Four extra DOC_INFO columns are added here locally; they come from none of
                    // the queries above.
                    rdsSchema.Tables["DOC_INFO"].Columns.Add(new DataColumn("API_IS_START_WORKFLOW", typeof(int)));
                    rdsSchema.Tables["DOC_INFO"].Columns.Add(new DataColumn("API_WF_TEAM_ID", typeof(int)));
                    rdsSchema.Tables["DOC_INFO"].Columns.Add(new DataColumn("API_DOC_FILE_LOCATION", typeof(String)));
                    rdsSchema.Tables["DOC_INFO"].Columns.Add(new DataColumn("API_DOC_FILE_TYPE", typeof(String)));

                    // A composite key on OBJECT, OBJECT_ID and OBJECT_REV_NO lets callers use
                    // Rows.Find on these three values, and it rejects rows that repeat the same
                    // combination.
                    rdsSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].PrimaryKey = new DataColumn[] { rdsSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT"], rdsSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT_ID"], rdsSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT_REV_NO"] };

                    iRet = 1;
                }

            }
            catch (Exception ex)
            {
                rlMsg.Add(ex.Message);
                rlMsg.Add("<STACKTRACE>" + ex.StackTrace.ToString());
            }
            finally
            {
                arrCmdToExecute = null;
                oDataTable = null;
            }
            return iRet;
        }

        /// <summary>
        /// Uses the first row of the incoming DataSet as the filter and replaces rdsDocument with a
        /// fresh DOC_INFO result. When the input is null or has no rows, nothing runs, -1 is
        /// returned and rdsDocument is left as passed.
        /// </summary>
        public int GetDocumentList(ref System.Data.DataSet rdsDocument, ref List<string> rlMsg)
        {
            int iRet = -1;
            string[] cmdArr = new string[1];
            string sError = string.Empty;

            try
            {
                #region Refresh doc info
                if (rdsDocument != null && rdsDocument.Tables.Count > 0 && rdsDocument.Tables[0].Rows.Count > 0)
                {
                    // Attachment have file
                    if (rdsDocument.Tables[0].Rows[0]["FILE_TYPE"] != DBNull.Value)
                        cmdArr[0] = "*, SELECT * FROM DOC_INFO WHERE GENO_KEY =" + (Convert.ToInt32(rdsDocument.Tables[0].Rows[0]["GENO_KEY"].ToString())) + " AND FILE_TYPE  IN (" + rdsDocument.Tables[0].Rows[0]["FILE_TYPE"].ToString() + ")";
                    else
                        cmdArr[0] = "*, SELECT * FROM DOC_INFO WHERE GENO_KEY =" + (Convert.ToInt32(rdsDocument.Tables[0].Rows[0]["GENO_KEY"].ToString())) + "";

                    // The caller's DataSet is replaced before the query runs, so even when GetData
                    // fails the caller gets a new, possibly empty, DataSet.
                    rdsDocument = new DataSet();
                    if (oTools.GetData(oTools.Native, cmdArr, ref rdsDocument, ref sError) == 1)
                        iRet = 1;
                }
                #endregion
            }
            catch (Exception ex)
            {
                rlMsg.Add(ex.Message);
                rlMsg.Add("<STACKTRACE>" + ex.StackTrace.ToString());
            }
            finally
            {
                cmdArr = null;
            }
            return iRet;
        }

        /// <summary>
        /// Returns 1 and clears both login names only when oTools.LogOut returns 1; any other
        /// result is reported as not logged in and returns -1.
        /// </summary>
        public int Logout(ref List<string> rlError)
        {
            string sError = string.Empty;
            int iResult = -1;
            try
            {
                if (oTools == null)
                    InitialiseTools();

                if (oTools.LogOut(ref sError) == 1)
                {

                    iResult = 1;
                    oTools.LoginName = string.Empty;
                    sLoginName = string.Empty;
                    MessageBox.Show("\u00A0You have been logged out successfully", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                else
                    MessageBox.Show("You have not logged in", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return iResult;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Logout operation failed :" + ex.Message);
                return iResult;
            }
        }

        #region private functions

        /// <summary>
        /// Reaches the login form's non-public btnLogin and btnExit fields by reflection to remove
        /// the image and reset the captions. It acts on wndLogin, not sender, and a missing field
        /// or a failed cast is swallowed, leaving the buttons as they were.
        /// </summary>
        private void HandleLoginWindowLoadEvent(object sender, System.EventArgs e)
        {
            try
            {
                FieldInfo fieldInfo = null;
                System.Windows.Forms.Button btnLogin = null;
                System.Windows.Forms.Button btnExit = null;

                fieldInfo = wndLogin.GetType().GetField("btnLogin", BindingFlags.Instance | BindingFlags.NonPublic);
                btnLogin = (System.Windows.Forms.Button)fieldInfo.GetValue(wndLogin);
                btnLogin.Image = null;
                btnLogin.Text = "Login";

                fieldInfo = wndLogin.GetType().GetField("btnExit", BindingFlags.Instance | BindingFlags.NonPublic);
                btnExit = (System.Windows.Forms.Button)fieldInfo.GetValue(wndLogin);
                btnExit.Text = "Exit";
            }
            catch { }
        }
        #endregion
    }
}
