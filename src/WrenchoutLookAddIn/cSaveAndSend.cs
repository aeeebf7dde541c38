/*
 * Stores a saved mail file as a server document and opens server windows for the document, task or
 * transmittal tied to a mail. ProcessSaveAndSendWithWrench and ProcessMenuClick are the public
 * entry points, and both call InitialiseTools first so that the shared oTools and oConnection
 * fields are ready before any query, permission check or form runs. A configuration value then
 * picks one of two paths: a silent add through DocumentTools, or the modal add-document dialog.
 * Either path looks up a parent document from sMailIdentifier and reports the new document's
 * identifiers back through the public r* properties and sDocID. The caller must set CLientDllPath,
 * SaveFullpath, sMailIdentifier, MailID and ClickedMenuItem before calling the entry points.
 */
#region NameSpaces used

using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Net;
using Shared;

#endregion

namespace WrenchoutLookAddIn
{
    public class cSaveAndSend
    {
        #region Private Variables
        /// <summary>
        /// Shared by every query, permission check and form in this class. It is passed by ref to
        /// the connection, the gateways and the forms, so they all work against the same instance.
        /// InitialiseTools replaces it when it is missing or its connection did not initialise.
        /// </summary>
        Tools oTools = null;
        /// <summary>
        /// Its IsLogIn result gates every add operation and every details window. When the login
        /// check fails, the details windows are skipped without any message.
        /// </summary>
        cWrenchConnection oConnection = null;

        /// <summary>
        /// The upload after a silent add runs only when this equals 1. The methods here only read
        /// it and never set it, so the caller has to set it to 1 beforehand to get that upload.
        /// </summary>
        public int iReqUpload = -1;

        /// <summary>
        /// Starts as an empty DataSet and is replaced by oDocTools.oDsFileCopy after each
        /// successful silent add. The upload reads CLIENT_FILE_PATH, GENO_KEY, FILE_ID and
        /// ORIGINAL_F_NAME from its first row. The null and row-count checks cover a copy that is
        /// missing or empty.
        /// </summary>
        private DataSet oDsFile = new DataSet();
        #endregion
        #region Public properties
        /// <summary>
        /// The silent path sets this to true when a parent identifier is given and to false
        /// whenever it falls back to the default genealogy. The methods here do not read it.
        /// </summary>
        public bool sIsReply { get; set; }
        public string MailSubject { get; set; }
        /// <summary>
        /// Full path of the saved mail file. It is handed to AssignDocumentProperties on the silent
        /// path and to the add-document form on the dialog path.
        /// </summary>
        public string SaveFullpath { get; set; }
        /// <summary>
        /// Parsed as the integer IDOC_ID of a parent document, and an empty string means no parent.
        /// A null value throws at its Length check, and the surrounding catch then only logs the
        /// error.
        /// </summary>
        public string sMailIdentifier { get; set; }
        /// <summary>
        /// Passed to each new cWrenchConnection as sConfigPath. Writelog also puts its second log
        /// copy in this path's directory.
        /// </summary>
        public string CLientDllPath { get; set; }
        /// <summary>
        /// The r* properties are output values. They are filled from DOC_INFO and FILE_INDEX only
        /// when the read-back query after an add returns a row, and otherwise keep their earlier
        /// values.
        /// </summary>
        public string rOrgFileName { get; set; }
        public string rFileID { get; set; }
        public string rGenoKey { get; set; }


        /// <summary>
        /// After an add this first holds the numeric document id. When the read-back row exists and
        /// encryption yields text, it becomes "0_" followed by the encrypted id.
        /// </summary>
        public string sDocID { get; set; }
        public string rDoc_No { get; set; }
        public string rSheetNo { get; set; }

        /// <summary>
        /// Both object-typed properties read and write the private fields directly. Assigning a
        /// value of the wrong type throws InvalidCastException in the setter.
        /// </summary>
        public object ToolsObject { get { return oTools; } set { oTools = (Tools)value; } }
        public object ConnectionObject { get { return oConnection; } set { oConnection = (cWrenchConnection)value; } }
        /// <summary>
        /// MailID and ClickedMenuItem are read by ProcessMenuClick. Nothing happens unless MailID
        /// is positive and ClickedMenuItem is zero or more.
        /// </summary>
        public int MailID { get; set; }
        public int ClickedMenuItem { get; set; }
        public int iObjectType { get; set; }
        #endregion

        #region Enumartor
        /// <summary>
        /// These values double as OBJECT_TYPE codes in MAIL_BOX queries: 0 for documents, 1 for
        /// tasks and 13 for transmittals. IDentifyClickedEvent also sends the unnamed menu value 2
        /// to the transmittal handler.
        /// </summary>
        public enum MenuItems
        {
            Document = 0,
            Task = 1,
            Transmittal=13,
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialises the shared objects, then connects again and reads SHOW_ADD_UI_OUTLOOK from
        /// CONFIG_MAIL into iOpenwithType. That value starts at -1 and is only filled when the
        /// connection succeeds. Only 0 selects the silent add, so a failed connection or any other
        /// value, such as 1 or -1, opens the add-document dialog. For example, a connection that
        /// returns 0 leaves -1, and SaveAndSendInWrench runs.
        /// </summary>
        public void ProcessSaveAndSendWithWrench(bool bIsIncoming)
        {
            #region Variable Declaration
            string[] sQuery = new string[1];
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            int iOpenwithType = -1;
            string sErrorMessage = string.Empty;
            string sWorkflowMaster = string.Empty;
            #endregion Variable declaration
            try
            {
                Writelog("ProcessSaveAndSendWithWrench(), Before initialiseTools");
                // When initialisation fails, the user sees the error from InitialiseTools and
                // nothing else runs, so no add is attempted without a usable Tools object.
                if (!InitialiseTools(ref sErr))
                {
                    System.Windows.Forms.MessageBox.Show(sErr, "WrenchENT", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A fresh connection is built here even when InitialiseTools reused an existing
                // one. Assigning both properties afterwards stores it in the fields the later
                // steps use.
                oConnection = new cWrenchConnection(ref oTools);
                oConnection.sConfigPath = CLientDllPath;
                if (oConnection.ConnectToWrenchSrv(ref sErrorMessage) > 0)
                {
                    ToolsObject = oTools;
                    ConnectionObject = oConnection;


                    // The call fills iOpenwithType through its out parameter. The returned error
                    // text is not checked, so a failed read leaves whatever value the call wrote.
                    oTools.GetFieldValue("SHOW_ADD_UI_OUTLOOK", "CONFIG_MAIL", "", out iOpenwithType, out sErr);



                }

                if (iOpenwithType == 0)
                {
                    SaveAndSendInWrenchWithOutOpenAddWindow(bIsIncoming);

                    // The upload runs only when the caller set iReqUpload to 1 and the silent add
                    // left at least one file row in oDsFile. A failed add returns before oDsFile
                    // is replaced, which leaves the earlier or empty DataSet in place.
                    if (iReqUpload == 1)
                    {
                        
                        if (oDsFile != null && oDsFile.Tables.Count > 0 && oDsFile.Tables[0].Rows.Count > 0)
                        {
                            string sFilePath = string.Empty;
                            string sGenoKey = string.Empty;
                            string sFileID = string.Empty;
                            string sOrgName = string.Empty;
                            string sErrMsg = string.Empty;
                            int iRetVal = -1;

                            // Only the first row is used. ToString turns a DBNull column into an
                            // empty string, and UploadNeeded's TryParse then turns that into 0.
                            sFilePath = oDsFile.Tables[0].Rows[0]["CLIENT_FILE_PATH"].ToString();
                            sGenoKey = oDsFile.Tables[0].Rows[0]["GENO_KEY"].ToString();
                            sFileID = oDsFile.Tables[0].Rows[0]["FILE_ID"].ToString();
                            sOrgName = oDsFile.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                            // UploadNeeded returns 1 on success and -1 on any failure, with the
                            // reason in sErrMsg. Every other result shows a warning but does not
                            // undo the document already added.
                            iRetVal = UploadNeeded(sFilePath, sGenoKey, sFileID, sOrgName, ref sErrMsg);
                            if (iRetVal != 1)
                                MessageBox.Show("Failed to upload the mail to Wrench :" + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
     
                }
                else
                {
                    SaveAndSendInWrench(bIsIncoming);

                }
            }
            catch (Exception ex)
            {
                // Logging sits in its own try, so a failure there, such as oTools still being
                // null, cannot escape the catch block.
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ProcessSaveAndSendWithWrench", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills the given Tools from configuration. It first finds the client directory through
        /// ClientPath.xml in the per-user local application data folder. It then reads and decrypts
        /// the server URL and the optional proxy settings from WrenchConfig.xml in that directory,
        /// sets a fixed login identity, initialises the Tools object and attaches a token. It
        /// returns 1 unless any step throws, in which case it logs the error and returns -1. The
        /// methods here connect through cWrenchConnection instead and do not call it.
        /// </summary>
        public int ConnectToWrenchSrv(ref Tools roTools)
        {
            #region Variable Declaration

            string sValue = string.Empty;
            string sReturnData = string.Empty;
            string sConfigFilePath = string.Empty;
            string sStatusMsg = string.Empty;
            int iReturnValue = 1;
            System.Data.DataSet oClientPathDs = new DataSet();
            string sXMLPath = "ClientPath.xml";
            string sClinetPath = string.Empty ;


            #endregion
            try
            {
                // When ClientPath.xml is absent, sClinetPath stays empty. Path.Combine then yields
                // just "WrenchConfig.xml", which resolves against the current working directory.
                if (System.IO.File.Exists(System.IO.Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, sXMLPath)))
                {
                    oClientPathDs.ReadXml(System.IO.Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, sXMLPath));

                    // Only the first row's CLIENT_DIRECTORY_PATH is used.
                    if (oClientPathDs != null && oClientPathDs.Tables.Count > 0 && oClientPathDs.Tables[0].Rows.Count > 0)
                    {
                        sClinetPath = oClientPathDs.Tables[0].Rows[0]["CLIENT_DIRECTORY_PATH"].ToString();
                    }
                }

                Tools oTools = new Tools();
                sConfigFilePath = System.IO.Path.Combine(sClinetPath, "WrenchConfig.xml");

                // Get and decrypt Wrench URL from the configuration file
                if (Manager.ReadData("SERVER", "SERVER_URL", ref sValue, sConfigFilePath, ref sStatusMsg) != 1)
                    throw new Exception(string.Format("Failed to read Wrench server URL. ERROR : {0}", sStatusMsg));

                // Every decrypted value has its NUL characters stripped before it is stored on
                // Tools, so padding left in the decrypted text does not reach URLs or credentials.
                if (Cryptography.Decrypt_String(sValue, ref sReturnData, ref sStatusMsg) != 1)
                    throw new Exception(string.Format("Failed to decrypt Wrench server URL. ERROR : {0}", sStatusMsg));

                roTools.ServerURL = sReturnData.Replace("\0", "");

                // Check if proxy settings are provided in the configuration file if so assign them

                if (Manager.ReadData("SERVER", "PROXY_URL", ref sValue, sConfigFilePath, ref sStatusMsg) != 1)
                    throw new Exception(string.Format("Failed to read proxy server URL. ERROR : {0}", sStatusMsg));

                // Proxy settings are applied only when PROXY_URL is non-empty. In that case a user
                // name is required, and an empty or undecryptable name throws. The password may be
                // empty.
                if (!String.IsNullOrEmpty(sValue))
                {
                    if (Cryptography.Decrypt_String(sValue, ref sReturnData, ref sStatusMsg) != 1)
                        throw new Exception(string.Format("Failed to decrypt Wrench server URL. ERROR : {0}", sStatusMsg));

                    roTools.ProxyURL = sReturnData.Replace("\0", "");

                    if (Manager.ReadData("SERVER", "PROXY_USER_NAME", ref sValue, sConfigFilePath, ref sStatusMsg) != 1)
                        throw new Exception(string.Format("Failed to read proxy server login name. ERROR : {0}", sStatusMsg));

                    if (String.IsNullOrEmpty(sValue) || Cryptography.Decrypt_String(sValue, ref sReturnData, ref sStatusMsg) != 1)
                        throw new Exception(string.Format("Failed to decrypt Wrench server login name. ERROR : {0}", sStatusMsg));

                    roTools.ProxyUserName = sReturnData.Replace("\0", "");

                    if (Manager.ReadData("SERVER", "PROXY_PASSWORD", ref sValue, sConfigFilePath, ref sStatusMsg) != 1)
                        throw new Exception(string.Format("Failed to read proxy server login password. ERROR : {0}", sStatusMsg));
                    // Password is optional as domain login can be used. Decrypt only if it is provided.
                    if (!String.IsNullOrEmpty(sValue))
                    {

                        if (Cryptography.Decrypt_String(sValue, ref sReturnData, ref sStatusMsg) != 1)
                            throw new Exception(string.Format("Failed to decrypt proxy server login password. ERROR : {0}", sStatusMsg));

                        roTools.ProxyPassword = sReturnData.Replace("\0", "");
                    }

                }
                //Get Serverid to knw whether the login is local or cloud
                if (Manager.ReadData("OPTIONS", "LOCAL_SERVER", ref sReturnData, sConfigFilePath, ref sStatusMsg) != 1)
                {
                    // A failed read of LOCAL_SERVER means 0. A successful read of an empty value
                    // leaves LocalServerID unchanged. Non-numeric text makes int.Parse throw, so
                    // the whole method returns -1.
                    roTools.LocalServerID = 0;
                }
                else
                {
                    if (!String.IsNullOrEmpty(sReturnData)) roTools.LocalServerID = int.Parse(sReturnData.Replace("\0", ""));
                }


                // A fixed identity is written onto Tools before Initilise is called and before the
                // token is built. The token uses the same name "ADMIN", server id 1 and login id
                // -1.
                roTools.LoginName = "ADMIN";
                roTools.LogID = 1;
                roTools.SloginID = "1";
                roTools.ServerID = 1;


                roTools.Initilise();
                int iSER_ID = -1;
                string sToken = string.Empty;
                iSER_ID = 1;

                // The workstation part of the token is the first address that GetMachineIp
                // resolves for this machine. Any exception from that lookup reaches the catch
                // below and makes the method return -1.
                sToken = GenerateToken(iSER_ID.ToString(), "-1", "ADMIN", GetMachineIp());


                roTools.sToken = sToken;
                string sVal = string.Empty;
                // GetDate is the last step, so an exception from it still marks the whole
                // connection as failed.
                roTools.GetDate(ref sVal, ref sStatusMsg);

            }
            catch (Exception ex)
            {
                #region error handling

                // The catch is the only place that sets the failure value. Success is simply the
                // initial 1 surviving every step.
                iReturnValue = -1;
                try
                {
                    roTools.ErrorLog(ex.Message, ex.Message, "ConnectToWrenchSrv", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

                #endregion
            }
            finally
            {
                #region clean up
                #endregion
            }

            return iReturnValue;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Rejects empty parts, then right-aligns the server id and login id to 16 characters each
        /// and the name to 32, and appends the workstation id unpadded. The text is encrypted with
        /// the current time string as the second argument. The time string is then prefixed to that
        /// ciphertext, and the result is encrypted again with the one-argument overload. For
        /// example, with "1", "-1", "ADMIN" and an eight-character workstation id, the text before
        /// encryption is 16+16+32+8 = 72 characters long. A null part throws at its Length check,
        /// and there is no catch, so every exception goes to the caller.
        /// </summary>
        private string GenerateToken(string sServerID, string sLoginId, string sLoginName, string sWorkStationId)
        {
            #region Variable declaration

            string sStatusMesage = string.Empty;
            string sToken = string.Empty;
            string sTime = string.Empty;
            string sConcatenatedVal = string.Empty;
            string sReturnData = string.Empty;
            int iReturnValue = -1;
            #endregion Variable declaration
            try
            {
                if (sServerID.Length == 0 || sLoginId.Length == 0 || sLoginName.Length == 0 || sWorkStationId.Length == 0)
                {
                    throw new Exception("Invalid parameters supplied for generating token.");
                }

                // PadLeft only adds spaces, so a value longer than its width is kept whole and
                // shifts every later field.
                sServerID = sServerID.PadLeft(16);
                sLoginId = sLoginId.PadLeft(16);
                sLoginName = sLoginName.PadLeft(32);
                sConcatenatedVal = sServerID + sLoginId + sLoginName + sWorkStationId;
                // In .NET custom formats, "/" and ":" are replaced by the current culture's date
                // and time separators. The text is therefore not always in this exact form,
                // although it stays 19 characters with single-character separators.
                sTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                iReturnValue = Cryptography.Encrypt_String(sConcatenatedVal, sTime, out sReturnData, out sStatusMesage);

                // The outer encryption covers the time string followed by the inner ciphertext.
                sConcatenatedVal = sTime + sReturnData;

                sReturnData = string.Empty;

                iReturnValue = Cryptography.Encrypt_String(sConcatenatedVal, out sReturnData, out sStatusMesage);

                // Only an empty final result counts as failure. The integer return codes of both
                // encryption calls are not checked.
                if (sReturnData.Length == 0)
                {
                    throw new Exception("Failed to generate token.");
                }
            }
            finally
            {
                #region clean up
                #endregion
            }

            return sReturnData;
        }

        /// <summary>
        /// Resolves the machine name through Dns.GetHostByName and returns the first entry of the
        /// address list as text. That entry may be an IPv4 or IPv6 address, depending on resolver
        /// order. An empty list or a failed lookup throws, and the empty finally passes the
        /// exception on to the caller.
        /// </summary>
        public string GetMachineIp()
        {
            string sHostName = string.Empty;
            string sIpAddress = string.Empty;
            try
            {


                sHostName = Environment.MachineName;
                IPHostEntry HostIP = Dns.GetHostByName(sHostName);
                IPAddress[] IPA = HostIP.AddressList;
                sIpAddress = IPA[0].ToString();
            }
            finally
            {
            }
            return sIpAddress;
        }
        /// <summary>
        /// Wraps each message in a timestamped banner and appends it to Log_Gotoobject.txt in the
        /// application base directory, then to a copy beside CLientDllPath. Both writes share one
        /// try block, so if the first write fails the second is skipped. A null CLientDllPath makes
        /// Path.Combine throw after the first write has finished. Every error is swallowed, so
        /// logging never interrupts the caller.
        /// </summary>
        private void Writelog(string sMsg)
        {
            try
            {
                sMsg = "\r\n====================" + DateTime.Now.ToString() + "===================\r\n" +
                   sMsg +"\r\n====================End=====================";

                System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Log_Gotoobject.txt"), sMsg);
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(CLientDllPath), "Log_Gotoobject.txt"), sMsg);
            }

            catch
            {

            }
        }
        /// <summary>
        /// Reuses the objects already held when both exist and the connection reports
        /// InilializationSuccess. Otherwise it builds a new Tools and connection and keeps them
        /// only if ConnectToWrenchSrv returns a positive value. For example, a held connection with
        /// InilializationSuccess false is rebuilt, and if that reconnect fails the method returns
        /// false with the connection's message in rsErrMsg.
        /// </summary>
        private bool InitialiseTools(ref string rsErrMsg)
        {

            bool isSucceed = false;

            try
            {
                #region Validation and code to initialise oTools when the tools is called from the plugin

                if (ToolsObject != null)
                {
                    oTools = (Tools)ToolsObject;
                    oConnection = (cWrenchConnection)ConnectionObject;
                    isSucceed = true;
                }

                #endregion
                #region Code for re-establishment when the tools is null i.e. while opening seeing the first time.

                // && binds tighter than ||, so the test reads: no Tools, or no connection, or a
                // connection that did not initialise. Any of these discards the reuse decision
                // made above.
                if (ToolsObject == null || ConnectionObject == null || ConnectionObject != null && !((cWrenchConnection)ConnectionObject).InilializationSuccess)
                {
                    isSucceed = false;
                    oTools = new Tools();
                    oConnection = new cWrenchConnection(ref oTools);
                    oConnection.sConfigPath = CLientDllPath;
                    // A failed connect leaves the fields pointing at the new, unconnected objects.
                    if (oConnection.ConnectToWrenchSrv(ref rsErrMsg) > 0)
                    {
                        ToolsObject = oTools;
                        ConnectionObject = oConnection;
                        isSucceed = true;
                    }

                }
                #endregion

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "InitialiseTools", "cSaveAndSend", "WrenchOutlookAddIn");

                }
                catch { }
                // Any exception returns false, with its message in rsErrMsg for the caller to
                // show.
                rsErrMsg = ex.Message;
            }

            return isSucceed;
        }

        /// <summary>
        /// Fills the ref outputs from the parent document given by sMailIdentifier. A non-numeric
        /// identifier returns with every output unchanged. The LEFT JOINs keep the document row
        /// even when it has no correspondence, and the descending CORR_ID order makes the first row
        /// the highest correspondence id. A DBNull column makes int.TryParse fail, and TryParse
        /// then writes 0 into its out argument. So a parent without correspondence sends
        /// iParentMailId back as 0, not -1, and callers read any value of 0 or less as "no parent
        /// mail".
        /// </summary>
        private void CollectParentDpocumentDetails(string sMailIdentifier, ref int iOrderid, ref int iParentMailId, ref int iGroupMailId, ref string sGroupCaption, ref int iGeno_key, ref string sDocNo)
        {
            try
            {
                #region Variable Declaration
                string[] sQuery = new string[1];
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                int iRetVal = -1;
                int iMailIdentifier = -1;
                #endregion Variable declaration
                if (!int.TryParse(sMailIdentifier, out iMailIdentifier))
                    return;
                // The id is concatenated only after TryParse has succeeded, so the SQL text
                // receives digits only. The "*," prefix appears on every query string passed to
                // GetData in this class.
                sQuery[0] = "*,SELECT DI.ORDER_ID ,DI.GENO_KEY ,DI.DOC_NO ,DC.CORR_ID AS MAIL_ID,DCT.GROUP_CORR_ID,DCT.GROUP_CAPTION"
                            + "  FROM DOC_INFO DI  LEFT OUTER JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID =DI.IDOC_ID  LEFT OUTER JOIN DOC_CORRESPONDENCE_DET DCT ON DCT.CORR_ID "
                            + " =DC.CORR_ID  WHERE DI.IDOC_ID =" + iMailIdentifier + " ORDER BY DC.CORR_ID DESC";
                iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                // GetData must return exactly 1 here. Any other value leaves the outputs untouched
                // and logs nothing.
                if (iRetVal == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["MAIL_ID"].ToString(), out iParentMailId);
                        int.TryParse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderid);
                        int.TryParse(oDs.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString(), out iGroupMailId);
                        int.TryParse(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGeno_key);
                        sDocNo = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                        sGroupCaption = oDs.Tables[0].Rows[0]["GROUP_CAPTION"].ToString();
                    }
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "CollectParentDpocumentDetails", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Replaces the content of an existing file record in four steps: upload the local file,
        /// register it through ManageFile, build one INPUT_MAIN row from the replace schema, and
        /// call Replace. It returns 1 only when all four succeed. Otherwise it returns -1 with the
        /// gateway's message in rsErr, or with rsErr unchanged when an exception occurs.
        /// Non-numeric key or id strings become 0 through TryParse.
        /// </summary>
        public int ReplaceFile(string sNewFilePath, string riDocGenoKey, string riFileID, string sOrgFileName, ref string rsErr)
        {
            try
            {
                #region Variable Declaration
                string sRfrnc = string.Empty;
                Nucleus_GateWay.cFileManager oFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                Nucleus_GateWay.cDocument oDocManager;
                int iFileSize = 0;
                string sErrMsg = string.Empty;
                string sFpath = sNewFilePath;
                string sfileExtn = string.Empty;
                int iDocGenoKEy = -1;
                int iFileID = -1;
                #endregion Variable declaration

                int.TryParse(riDocGenoKey, out iDocGenoKEy);
                int.TryParse(riFileID, out iFileID);



                // UploadFile gives back a reference to the uploaded copy and its size. Both are
                // passed on, and the reference becomes TEMP_FILE_URL in the replace row.
                if (oFileManager.UploadFile(sFpath, out sRfrnc, out iFileSize, out  sErrMsg, iDocGenoKEy, null) < 1)
                {
                    rsErr = sErrMsg.ToString();
                    return -1;
                }
                Document.DocumentTools localDocTools = new Document.DocumentTools(ref oTools);

                sfileExtn = System.IO.Path.GetExtension(sFpath);

                // Moving the opened document from C:\Users\...\Local\Microsoft\Windows\Temporary Internet Files\ to proper location
                oDocManager = new Nucleus_GateWay.cDocument(ref oTools);
                // iFileID is passed by ref, and its value after this call is the one written into
                // FILE_ID below.
                if (oDocManager.ManageFile(ref iFileID, System.IO.Path.GetFileName(sFpath), sRfrnc, sFpath, iFileSize, out sErrMsg, sfileExtn, Shared.NucleusEnumerators.Document.DocumentType.NA, 0) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    rsErr = sErrMsg.ToString();
                    return -1;
                }


                // Building Schema For Replace.
                DataSet oDsSchema = new DataSet();
                // The return value is not checked. If the schema lacks an INPUT_MAIN table, the
                // name indexer returns null and NewRow throws, which the catch turns into -1.
                oDocManager.GetSchemaReplace(ref oDsSchema, out sErrMsg);
                DataRow oDRitem = null;


                oDRitem = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                oDRitem["PROCESS_ID"] = 1;
                oDRitem["FILE_ID"] = iFileID;
                oDRitem["TEMP_FILE_URL"] = sRfrnc;
                oDRitem["ORIGINAL_F_NAME"] = System.IO.Path.GetFileName(sOrgFileName);
                // FILE_TYPE is always ".msg", whatever extension the uploaded file has.
                // ORIGINAL_F_NAME keeps only the file-name part of sOrgFileName.
                oDRitem["FILE_TYPE"] = ".msg";
                oDRitem["SOURCE_LOCATION"] = sFpath;
                oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oDRitem);
                // AcceptChanges sets the new row's state to Unchanged before the DataSet is handed
                // to Replace.
                oDsSchema.AcceptChanges();

                // Calling Replace Method

                if (oDocManager.Replace(ref oDsSchema, out sErrMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    rsErr = sErrMsg.ToString();
                    return -1;
                }


                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ReplaceFile", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                return -1;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Performs the upload and ManageFile steps of ReplaceFile without building a replace
        /// request. ProcessSaveAndSendWithWrench uses it with the file row left by a silent add. It
        /// returns 1 when both steps succeed and -1 otherwise.
        /// </summary>
        public int UploadNeeded(string sNewFilePath, string riDocGenoKey, string riFileID, string sOrgFileName, ref string rsErr)
        {
            try
            {
                #region Variable Declaration
                string sRfrnc = string.Empty;
                Nucleus_GateWay.cFileManager oFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                Nucleus_GateWay.cDocument oDocManager;
                int iFileSize = 0;
                string sErrMsg = string.Empty;
                string sFpath = sNewFilePath;
                string sfileExtn = string.Empty;
                int iDocGenoKEy = -1;
                int iFileID = -1;
                #endregion Variable declaration

                int.TryParse(riDocGenoKey, out iDocGenoKEy);
                int.TryParse(riFileID, out iFileID);



                if (oFileManager.UploadFile(sFpath, out sRfrnc, out iFileSize, out  sErrMsg, iDocGenoKEy, null) < 1)
                {
                    rsErr = sErrMsg.ToString();
                    return -1;
                }
                Document.DocumentTools localDocTools = new Document.DocumentTools(ref oTools);

                sfileExtn = System.IO.Path.GetExtension(sFpath);

                // Moving the opened document from C:\Users\...\Local\Microsoft\Windows\Temporary Internet Files\ to proper location
                oDocManager = new Nucleus_GateWay.cDocument(ref oTools);

                if (oDocManager.ManageFile(ref iFileID, System.IO.Path.GetFileName(sFpath), sRfrnc, sFpath, iFileSize, out sErrMsg, sfileExtn, Shared.NucleusEnumerators.Document.DocumentType.NA, 0) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    rsErr = sErrMsg.ToString();
                    return -1;
                }


                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ReplaceFile", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                return -1;
            }
            finally
            {

            }
        }
        /// <summary>
        /// Adds the mail without showing the add dialog. After the login and permission checks, it
        /// looks up the parent document when sMailIdentifier is set. If that parent has
        /// correspondence, it adds the file under the parent's genealogy and links the new
        /// correspondence to the parent mail. Every other case adds the file under the default
        /// correspondence genealogy from SYS_CONFIG. Each error shows a message and returns before
        /// the identifiers are read back. After a successful add, it reads DOC_NO, SHEET_NO,
        /// FILE_ID and the original file name into the public properties.
        /// </summary>
        private void SaveAndSendInWrenchWithOutOpenAddWindow(bool bIsIncoming)
        {
            string sErr = string.Empty;
            string sErrorMessage = string.Empty;
            // The silent path adds with the Composer file type, while the dialog path uses
            // Outlook.
            Shared.Enumerators.AddFileType fileType = Shared.Enumerators.AddFileType.Composer;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);


            int iDocID = 0;
            System.Data.DataSet oOutPutDs = new DataSet();
            int iDefCorrGeno_Key = -1;
            string szEncryptedData = string.Empty;
            string szReturnNull = string.Empty;

            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    // Permission is granted only when the check returns exactly 1. Any other
                    // result shows the no-permission warning.
                    if (oDocTools.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName.ToString(), false, out sErr) == 1)
                    {

                        Writelog("SaveFullpath : " + SaveFullpath);
                        // A null sMailIdentifier throws here, and the outer catch logs it without
                        // telling the user.
                        if (sMailIdentifier.Length > 0)
                        {
                            sIsReply = true;

                            int iOrderId = -2;
                            int iCorMailId = -1;
                            int iGroupCrrMailID = -1;

                            int iGeno_key = -1;
                            string sGroupCaption = "";
                            string sDocNo = "";

                            CollectParentDpocumentDetails(sMailIdentifier, ref iOrderId, ref iCorMailId, ref iGroupCrrMailID, ref sGroupCaption, ref iGeno_key, ref sDocNo);

                            // The parent has correspondence only when a positive MAIL_ID came
                            // back. For example, a parent document with no DOC_CORRESPONDENCE row
                            // gives DBNull, TryParse writes 0, and the new document is added under
                            // the default genealogy instead.
                            if (iCorMailId > 0)
                            {
                                szReturnNull = string.Empty;

                                oDocTools.bCalledFromOutlookPlugin = true;

                                if (bIsIncoming)
                                {
                                    oDocTools.bIsIncoming = true;
                                }
                                else
                                {
                                    oDocTools.bIsIncoming = false;
                                }
                                // iDocID is filled by ref. Failure is detected only by sErr being
                                // non-empty, and the method's return value is not checked.
                                oDocTools.AssignDocumentProperties(iGeno_key, ref iDocID, szReturnNull, SaveFullpath, fileType, oOutPutDs, out sErr);

                                if (sErr.Length > 0)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    Writelog("AssignDocumentProperties : Error : " + sErr);
                                    return;
                                }

                                // Holding the file copy here is what allows
                                // ProcessSaveAndSendWithWrench to upload the file after this
                                // method returns.
                                oDsFile = oDocTools.oDsFileCopy;
                                #region Code for Linking created Document to The Selected Mail

                                DataSet oDsSchema = null;
                                Nucleus_GateWay.cDocument oDocMaster = new Nucleus_GateWay.cDocument(ref oTools);
                                DataRow oInDr = null;
                                string sError = string.Empty;

                                // The document already exists at this point. Returning here skips
                                // the link and leaves sDocID and the r* properties unset for this
                                // add.
                                if (oDocMaster.GetSchemaLinkCorrespondence(out oDsSchema, out sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                {

                                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                int iReply_Corr_ID = -1;

                                // Reads the CORR_ID created for the new document. It stays -1 when
                                // there is no row and becomes 0 when the value is DBNull.
                                CollectCorrespondenceID(ref iReply_Corr_ID, iDocID);

                                // Linking needs a correspondence id for the new document. Without
                                // one, the else branch calls AssignDocumentProperties again under
                                // the default genealogy, and iDocID then refers to that call's
                                // document.
                                if (iReply_Corr_ID > 0)
                                {
                                    #region When Document is added.We should link the document to order as well

                                    oInDr = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                                    oInDr["PROCESS_ID"] = 1;
                                    // REPLY_CORR_ID is the new document's correspondence and
                                    // PARENT_CORR_ID is the parent's latest one, found by the
                                    // descending order in CollectParentDpocumentDetails.
                                    oInDr["REPLY_CORR_ID"] = iReply_Corr_ID;
                                    oInDr["PARENT_CORR_ID"] = iCorMailId;
                                    oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oInDr);

                                    if (oDocMaster.LinkCorrespondence(ref oDsSchema, out sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                    {
                                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Document is added successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // Copying the parent's key here means rGenoKey reports the
                                        // genealogy the linked document was added under.
                                        iDefCorrGeno_Key = iGeno_key;
                                    }

                                    #endregion


                                }

                                else
                                {

                                    #region if document not linked to newly created. just create new document

                                    szReturnNull = string.Empty;
                                    sIsReply = false;

                                    CollectDefaultCorrGenealogy(ref iDefCorrGeno_Key);
                                    Writelog("Default Geno Key : " + iDefCorrGeno_Key);
                                    // CollectDefaultCorrGenealogy leaves -1 when SYS_CONFIG
                                    // returns nothing and writes 0 for a null or non-numeric
                                    // value. Both values fail this test and show the configuration
                                    // warning.
                                    if (iDefCorrGeno_Key > 0)
                                    {
                                        oDocTools.bCalledFromOutlookPlugin = true;
                                        if (bIsIncoming)
                                        {
                                            oDocTools.bIsIncoming = true;
                                        }
                                        else
                                        {
                                            oDocTools.bIsIncoming = false;
                                        }
                                        oDocTools.AssignDocumentProperties(iDefCorrGeno_Key, ref iDocID, szReturnNull, SaveFullpath, fileType, oOutPutDs, out sErr);

                                        if (sErr.Length > 0)
                                        {
                                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            Writelog("AssignDocumentProperties : Error : " + sErr);
                                            return;
                                        }

                                        oDsFile = oDocTools.oDsFileCopy;
                                        MessageBox.Show("Document is added successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    }
                                    else
                                    {
                                        MessageBox.Show("Please configure default correspondence genealogy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }

                                    #endregion


                                }

                                #endregion



                            }

                            else
                            {
                                #region if document not linked to newly created. just create new document

                                szReturnNull = string.Empty;
                                sIsReply = false;

                                CollectDefaultCorrGenealogy(ref iDefCorrGeno_Key);
                                Writelog("Default Geno Key : " + iDefCorrGeno_Key);
                                if (iDefCorrGeno_Key > 0)
                                {
                                    if (bIsIncoming)
                                    {
                                        oDocTools.bIsIncoming = true;
                                    }
                                    else
                                    {
                                        oDocTools.bIsIncoming = false;
                                    }
                                    oDocTools.bCalledFromOutlookPlugin = true;
                                    oDocTools.AssignDocumentProperties(iDefCorrGeno_Key, ref iDocID, szReturnNull, SaveFullpath, fileType, oOutPutDs, out sErr);

                                    if (sErr.Length > 0)
                                    {
                                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        Writelog("AssignDocumentProperties : Error : " + sErr);
                                        return;
                                    }

                                    oDsFile = oDocTools.oDsFileCopy;
                                    MessageBox.Show("Document is added successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }
                                else
                                {
                                    MessageBox.Show("Please configure default correspondence genealogy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                #endregion

                            }
                        }
                        else
                        {
                            #region if document not linked to newly created. just create new document

                            szReturnNull = string.Empty;
                            sIsReply = false;

                            CollectDefaultCorrGenealogy(ref iDefCorrGeno_Key);
                            Writelog("Default Geno Key : " + iDefCorrGeno_Key);
                            if (iDefCorrGeno_Key > 0)
                            {
                                if (bIsIncoming)
                                {
                                    oDocTools.bIsIncoming = true;
                                }
                                else
                                {
                                    oDocTools.bIsIncoming = false;
                                }
                                oDocTools.bCalledFromOutlookPlugin = true;
                                oDocTools.AssignDocumentProperties(iDefCorrGeno_Key, ref iDocID, szReturnNull, SaveFullpath, fileType, oOutPutDs, out sErr);

                                if (sErr.Length > 0)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    Writelog("AssignDocumentProperties : Error : " + sErr);
                                    return;
                                }

                                oDsFile = oDocTools.oDsFileCopy;
                                MessageBox.Show("Document is added successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                            else
                            {
                                MessageBox.Show("Please configure default correspondence genealogy.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            #endregion

                        }


                        // This runs only after one of the add branches succeeded, because every
                        // failure returns earlier. rGenoKey holds either the default genealogy key
                        // or the parent's key copied above.
                        sDocID = iDocID.ToString();
                        rGenoKey = iDefCorrGeno_Key.ToString();

                        Writelog("Document ID : " + sDocID);

                        #region code to Read ID back and send to outlook
                        string[] sQuery = new string[1];
                        // sDocID is still the plain integer here, because encryption happens only
                        // after this query.
                        sQuery[0] = "*,SELECT DOC_NO,SHEET_NO,DI.FILE_ID,FI.ORIGINAL_F_NAME FROM DOC_INFO  DI LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE IDOC_ID= " + sDocID;

                        DataSet oDs = new DataSet();
                        sErr = string.Empty;
                        int iRetVal = -1;
                        Writelog("Query : " + sQuery[0]);
                        iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                        if (iRetVal == 1)
                        {
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                Writelog("Document Number : " + oDs.Tables[0].Rows[0]["DOC_NO"].ToString());
                                Writelog("Sheet Number : " + oDs.Tables[0].Rows[0]["SHEET_NO"].ToString());
                                try
                                {
                                    // Encryption failures are swallowed. If the call throws or
                                    // returns empty text, sDocID keeps the plain number. For
                                    // example, id 42 becomes "0_" followed by the encrypted text
                                    // of "42".
                                    Shared.Cryptography.Encrypt_String(sDocID, out szEncryptedData, out szReturnNull);
                                    if (szEncryptedData.Length > 0)
                                    {
                                        sDocID = "0" + "_" + szEncryptedData;

                                    }
                                }
                                catch { }
                                // The r* values come from the same row. FILE_ID and
                                // ORIGINAL_F_NAME are empty strings when the LEFT JOIN finds no
                                // FILE_INDEX row.
                                rDoc_No = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                                rSheetNo = oDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                                rFileID = oDs.Tables[0].Rows[0]["FILE_ID"].ToString();
                                rOrgFileName = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();



                            }
                        }

                        #endregion

                    }
                    else
                    {
                        // The message starts with a non-breaking space character.
                        MessageBox.Show("\u00A0You do not have permission to add document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                }
                else
                {
                    MessageBox.Show("Failed to login to Wrench :" + sErrorMessage);
                }
                // This line also runs after the permission and login warnings, but not after an
                // early return from an add error.
                Writelog("Open with finish");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "SaveAndSendInWrenchWithOutOpenAddWindow", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                Writelog("Open with Exception :" + ex.Message);

            }
        }

        /// <summary>
        /// Writes the first CORR_ID found for the document into iCorrID. With no ORDER BY, the
        /// database decides which row comes first when there are several. The ref value is left as
        /// it was when the query fails or returns no rows, and it becomes 0 when the value is not
        /// an integer.
        /// </summary>
        private void CollectCorrespondenceID(ref int iCorrID, int iDOC_ID)
        {
            try
            {

                #region Variable Declaration
                string[] sQuery = new string[1];
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                int iRetVal = -1;
                #endregion Variable declaration

                sQuery[0] = "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID =" + iDOC_ID;

                iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                if (iRetVal == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["CORR_ID"].ToString(), out iCorrID);
                    }
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "CollectCorrespondenceID", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Reads DEF_GENO_KEY_CORRES from the first SYS_CONFIG row into iGenokey. The value is left
        /// unchanged when the query fails or returns no rows.
        /// </summary>
        private void CollectDefaultCorrGenealogy(ref int iGenokey)
        {
            try
            {

                #region Variable Declaration
                string[] sQuery = new string[1];
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                int iRetVal = -1;
                #endregion Variable declaration

                sQuery[0] = "*,SELECT DEF_GENO_KEY_CORRES  FROM SYS_CONFIG";

                iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                if (iRetVal == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString(), out iGenokey);
                    }
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "CollectDefaultCorrGenealogy", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Adds the mail through the modal add-document form. When the parent document has
        /// correspondence, the form is configured with the order, correspondence group, parent ids
        /// and genealogy so the new document is filed as a reply. Otherwise the form is opened for
        /// a plain add of SaveFullpath. After the dialog closes, success is read from
        /// oTools.DOC_OPERATION, and the new document's number, sheet, genealogy, file id and
        /// original name are read back into the public properties.
        /// </summary>
        private void SaveAndSendInWrench(bool bIsIncoming)
        {
            #region Variable Declaration Section
            string sErr = string.Empty;
            string sErrorMessage = string.Empty;
            Document.frmAddDocument wndAddDoc = null;
            Shared.Enumerators.AddFileType fileType = Shared.Enumerators.AddFileType.Outlook;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);

            // Encrypt Doc id and send it back to MSO plugin
            string szEncryptedData = string.Empty;
            string szReturnNull = string.Empty;

            #endregion Variable Declaration Section
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    if (oDocTools.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName.ToString(), false, out sErr) == 1)
                    {
                        Writelog("SaveFullpath : " + SaveFullpath);

                        // Set on the shared Tools before any form is built, so each form created
                        // below receives the 0 setting.
                        oTools.ShowUploadManager = 0;

                        if (sMailIdentifier.Length > 0)
                        {

                            int iOrderId = -2;
                            int iCorMailId = -1;
                            int iGroupCrrMailID = -1;

                            int iGeno_key = -1;
                            string sGroupCaption = "";
                            string sDocNo = "";

                            CollectParentDpocumentDetails(sMailIdentifier, ref iOrderId, ref iCorMailId, ref iGroupCrrMailID, ref sGroupCaption, ref iGeno_key, ref sDocNo);

                            if (iCorMailId > 0)
                            {
                                wndAddDoc = new Document.frmAddDocument(ref oTools);

                                wndAddDoc.FilePath = SaveFullpath;
                                wndAddDoc.OrderID = iOrderId;
                                // Both flags are set to 1 so the form treats the add as
                                // correspondence under an order.
                                wndAddDoc.CalledForCorrespondence = 1;
                                wndAddDoc.CalledForOrder = 1;
                                wndAddDoc.iParentCorMailId = iCorMailId;
                                wndAddDoc.iGroupCorMailId = iGroupCrrMailID;
                                wndAddDoc.sGroupCaption = sGroupCaption;
                                wndAddDoc.bCalledFromOutlookplugin = true;

                                if (bIsIncoming)
                                {
                                    // MailDirection uses 0 for incoming mail and 1 for outgoing
                                    // mail, mirroring bIsIncoming.
                                    wndAddDoc.MailDirection = 0;
                                }
                                else
                                {
                                    wndAddDoc.MailDirection = 1;
                                }
                                wndAddDoc.DocGenKey = iGeno_key;
                                // int.Parse cannot fail here. A positive iCorMailId is only
                                // possible after CollectParentDpocumentDetails has parsed the same
                                // string successfully, because it returns early otherwise.
                                wndAddDoc.ParentDocId = int.Parse(sMailIdentifier);
                                wndAddDoc.DocumentNumber = sDocNo;

                                Writelog("iParentCorMailId= " + iCorMailId + " : DocGenKey= " + iGeno_key + " : ParentDocId= " + sMailIdentifier);

                                wndAddDoc.BringToFront();
                                // ShowDialog blocks until the form closes, so the Activate and
                                // Focus calls run against a form that is already hidden.
                                wndAddDoc.ShowDialog();
                                wndAddDoc.Activate();
                                wndAddDoc.Focus();


                                Writelog("wndAddDoc.DocGenKey= " + wndAddDoc.DocGenKey);



                            }

                            else
                            {
                                wndAddDoc = new Document.frmAddDocument(ref oTools, SaveFullpath, fileType);
                                wndAddDoc.bCalledFromOutlookplugin = true;
                                if (bIsIncoming)
                                {
                                    wndAddDoc.MailDirection = 0;
                                }
                                else
                                {
                                    wndAddDoc.MailDirection = 1;
                                }
                                wndAddDoc.bCalledFromOutlookplugin = true;
                                if (bIsIncoming)
                                {
                                    wndAddDoc.MailDirection = 0;
                                }
                                else
                                {
                                    wndAddDoc.MailDirection = 1;
                                }
                                wndAddDoc.ShowDialog();



                            }
                        }

                        else
                        {
                            wndAddDoc = new Document.frmAddDocument(ref oTools, SaveFullpath, fileType);
                            wndAddDoc.bCalledFromOutlookplugin = true;
                            if (bIsIncoming)
                            {
                                wndAddDoc.MailDirection = 0;
                            }
                            else
                            {
                                wndAddDoc.MailDirection = 1;
                            }
                            wndAddDoc.bCalledFromOutlookplugin = true;
                            if (bIsIncoming)
                            {
                                wndAddDoc.MailDirection = 0;
                            }
                            else
                            {
                                wndAddDoc.MailDirection = 1;
                            }
                            wndAddDoc.ShowDialog();
                        }

                        // The form shares oTools by ref, and DOC_OPERATION is read from it once
                        // the dialog closes. Only the exact text "SUCCESS" leads to the read-back.
                        // A cancelled or failed add leaves sDocID and the r* properties unchanged.
                        if (oTools.DOC_OPERATION == "SUCCESS")
                        {
                            sDocID = wndAddDoc.DocumentID.ToString();

                            Writelog("Document ID : " + sDocID);

                            #region code to Read ID back and send to outlook
                            string[] sQuery = new string[1];
                            // Unlike the silent path, this query also returns GENO_KEY, because
                            // here the genealogy was chosen inside the form.
                            sQuery[0] = "*,SELECT DOC_NO,GENO_KEY,SHEET_NO,DI.FILE_ID,FI.ORIGINAL_F_NAME FROM DOC_INFO  DI LEFT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE IDOC_ID= " + sDocID;

                            DataSet oDs = new DataSet();
                            sErr = string.Empty;
                            int iRetVal = -1;
                            Writelog("Query : " + sQuery[0]);
                            iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErr);
                            if (iRetVal == 1)
                            {
                                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                {
                                    Writelog("Document Number : " + oDs.Tables[0].Rows[0]["DOC_NO"].ToString());
                                    Writelog("Sheet Number : " + oDs.Tables[0].Rows[0]["SHEET_NO"].ToString());
                                    try
                                    {
                                        Shared.Cryptography.Encrypt_String(sDocID, out szEncryptedData, out szReturnNull);
                                        if (szEncryptedData.Length > 0)
                                        {
                                            sDocID = "0" + "_" + szEncryptedData;

                                        }
                                    }
                                    catch { }
                                    rDoc_No = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                                    rSheetNo = oDs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                                    rGenoKey = oDs.Tables[0].Rows[0]["GENO_KEY"].ToString();
                                    rFileID = oDs.Tables[0].Rows[0]["FILE_ID"].ToString();
                                    rOrgFileName = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();


                                }
                            }

                            #endregion
                        }
                        // A form shown with ShowDialog is not disposed when it closes, so it is
                        // disposed explicitly here. An exception thrown earlier in the block skips
                        // this call.
                        wndAddDoc.Dispose();

                    }
                    else
                    {
                        MessageBox.Show("\u00A0You do not have permission to add document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                }
                else
                {
                    MessageBox.Show("Failed to login to Wrench :" + sErrorMessage);
                }
                Writelog("Open with finish");
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "SaveAndSendInWrench", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                Writelog("Open with Exception :" + ex.Message);

            }
        }

        /// <summary>
        /// Finds the first MAIL_BOX row for the mail with object type 0 or 1 and branches on it.
        /// For a task, it reads the task's id and revision; the Document menu then lists the task's
        /// WBS_OBJECTS documents, and any other menu opens the task. For a document, only the
        /// Document menu is accepted, and its details window opens at the revision chosen by
        /// GetDocQuery. When no row matches, a message names the kind of object the menu asked for.
        /// </summary>
        private void ClickTaskOrDocument(int iMailID, int iMenu)
        {
            try
            {
                #region Variable Declaration
                int iTaskId = 0;
                int iObjectId = 0;
                int iRevisionNo = 0;
                bool bTask = false;
                bool bDocument = false;
                string[] sForDocTask = new string[1];
                string sErrorMessage = string.Empty;
                System.Data.DataSet oDsDocTask = new DataSet();
                int iForDocTask = 0;
                int iForDocTaskID = 0;
                #endregion Variable declaration

                #region Code to find type document or task
                sForDocTask[0] = "*,SELECT OBJECT_ID ,OBJECT_TYPE "
                                             + " FROM MAIL_BOX  WHERE MAIL_ID IN ( " + iMailID + ") AND OBJECT_TYPE IN (1,0)";
                // GetData counts as success here when it returns more than 0. On failure, its
                // message is shown and the method stops.
                if (oTools.GetData(oTools.Native, sForDocTask, ref oDsDocTask, ref sErrorMessage) > 0)
                {
                    if (oDsDocTask != null && oDsDocTask.Tables.Count > 0 && oDsDocTask.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsDocTask.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(), out iForDocTask);
                        int.TryParse(oDsDocTask.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iForDocTaskID);
                        // The query limits OBJECT_TYPE to 0 and 1, so every value other than the
                        // document code means a task.
                        if (iForDocTask == (int)MenuItems.Document)
                        {
                            bDocument = true;
                        }
                        else
                        {
                            bTask = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(sErrorMessage, "WrenchENT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (bTask)
                {
                    DataSet oDsTask = new DataSet();
                    DataSet oDsObject = new DataSet();
                    // The task is looked up by the OBJECT_ID that MAIL_BOX stored for the mail.
                    sForDocTask[0] = "*,SELECT TASK_ID ,TASK_REVNO "
                                                 + " FROM WBS_DETAILS WHERE TASK_ID = " + (iForDocTaskID);
                    if (oTools.GetData(oTools.Native, sForDocTask, ref oDsTask, ref sErrorMessage) > 0)
                    {
                        if (oDsTask != null && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsTask.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskId);
                            int.TryParse(oDsTask.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iRevisionNo);
                            if (iMenu == (int)MenuItems.Document)
                            {
                                // Both TryParse calls wrote 0 on DBNull, so a null TASK_ID fails
                                // this test and nothing is shown.
                                if (iTaskId > 0)
                                {
                                    // Only objects of type 0 at the task's current revision are
                                    // listed. The LEFT JOIN keeps WBS_OBJECTS rows even when
                                    // DOC_INFO has no matching document.
                                    sForDocTask[0] = "*, SELECT WB.OBJECT_ID ,WB.REVISION_NO,DI.IDOC_ID ,DI.DOC_NO FROM WBS_OBJECTS WB LEFT OUTER JOIN "
                                                             + " DOC_INFO DI ON DI.IDOC_ID =WB.OBJECT_ID WHERE TASK_ID=" + iTaskId + " AND TASK_REV_NO =" + iRevisionNo + " AND OBJECT_TYPE =0";
                                    if (oTools.GetData(oTools.Native, sForDocTask, ref oDsObject, ref sErrorMessage) > 0)
                                    {
                                        if (oDsObject != null && oDsObject.Tables.Count > 0 && oDsObject.Tables[0].Rows.Count > 0)
                                        {
                                            if (oDsObject.Tables[0].Rows.Count > 1)
                                            {
                                                // With more than one document the list form opens
                                                // modelessly. With exactly one, the details window
                                                // opens directly at that object's REVISION_NO.
                                                frmDocumentList wndDocuments = new frmDocumentList(ref oTools, oDsObject);
                                                wndDocuments.Show();
                                            }
                                            else if (oDsObject.Tables[0].Rows.Count == 1)
                                            {
                                                int.TryParse(oDsObject.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                                                int.TryParse(oDsObject.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevisionNo);
                                                ShowDocumentDetails(iObjectId, iRevisionNo);
                                            }
                                            else if (oDsObject.Tables[0].Rows.Count == 0)
                                            {
                                                MessageBox.Show("This mail does not contain any document, please click on task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }

                                        }

                                    }


                                }
                            }
                            else
                            {
                                // Every menu value other than Document opens the task properties
                                // here.
                                ShowTaskProperties(iTaskId, iRevisionNo);
                            }

                        }

                    }



                }
                else if (bDocument)
                {
                    if (iMenu != (int)MenuItems.Document)
                    {
                        MessageBox.Show("This mail does not contain any task, please click on document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        #region For Document
                        WriteLogFile("ClickTaskOrDocument : Before GetDocQuery()");
                        System.Data.DataSet oDsDoc = new DataSet();
                        // GetDocQuery returns an empty string when its column check fails. The
                        // result of GetData on that text then decides whether anything is shown.
                        sForDocTask[0] = GetDocQuery(iForDocTaskID);
                        int iReturnValue = oTools.GetData(oTools.Native, sForDocTask, ref oDsDoc, ref sErrorMessage);
                        if (iReturnValue > 0)
                        {
                            if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsDoc.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iObjectId);
                                int.TryParse(oDsDoc.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevisionNo);
                                ShowDocumentDetails(iObjectId, iRevisionNo);
                            }
                        }
                        else
                        {
                            // A failed document query is only written to the log file, without a
                            // message to the user.
                            WriteLogFile("ClickTaskOrDocument : " + sErrorMessage);
                        }
                        #endregion
                    }
                }
                else
                {
                    if (iMenu == (int)MenuItems.Document)
                        MessageBox.Show("This mail does not contain any document related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show("This mail does not contain any task related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ClickTaskOrDocument", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                WriteLogFile("ClickTaskOrDocument-Exception : " + ex.Message);

            }

        }

        /// <summary>
        /// Resolves the mail to a transmittal id and opens that transmittal only when resolution
        /// succeeds. Messages for failed lookups come from the resolving method.
        /// </summary>
        private void ShowTrasmittal(int iMailid)
        {

            #region Variable Declaration
            int iTransNumberID = -1;
            #endregion Variable declaration
            try
            {
                if (GetTransmittalreferenceNoFromMailBoady(iMailid, ref iTransNumberID))
                {
                    ShowTransmittalDetails(iTransNumberID);
                }


            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ShowTrasmittal", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }

        }
        /// <summary>
        /// Opens the document details window modelessly, and only when the connection is logged in.
        /// When it is not, the method returns silently.
        /// </summary>
        private void ShowDocumentDetails(int iDocID, int iRevNo)
        {
            string sErrorMessage = string.Empty;
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    Document.frmDocDetails wndDocDetails = new Document.frmDocDetails(ref oTools, iDocID, iRevNo);
                    wndDocDetails.Show();
                }


            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ShowDocumentDetails", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Looks up the task's WBS and order ids and opens the task form in EDIT mode with summary,
        /// level, serial and document flags all set to 0. GetWBSIDAndOrderID returns -1 for each id
        /// it could not read, and the form still opens with those values. Nothing opens when the
        /// login check fails.
        /// </summary>
        private void ShowTaskProperties(int iTSKID, int iRevNo)
        {
            int iWBSID = -1;
            int iProjectID = -1;
            string sErrorMessage = string.Empty;
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    Tuple<int, int> IwbsAndOrder = GetWBSIDAndOrderID(iTSKID);
                    iWBSID = IwbsAndOrder.Item1;
                    iProjectID = IwbsAndOrder.Item2;
                    WorkBreakdown.frmTaskDetails wndTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools);

                    wndTaskDetails.IWBS_ID = iWBSID;
                    wndTaskDetails.ITask_ID = iTSKID;
                    wndTaskDetails.ISlNo = 0;
                    wndTaskDetails.iOrder_ID = iProjectID;
                    wndTaskDetails.iSummaryTask = 0;
                    wndTaskDetails.iTasklevel = 0;
                    wndTaskDetails.iIsForDocument = 0;
                    wndTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.EDIT;
                    wndTaskDetails.bMultipleUpdate = false;

                    wndTaskDetails.Show();
                }


            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ShowTaskProperties", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
            }

        }

        /// <summary>
        /// Appends to Log_outlook.txt in oTools.ApplicationPath, a separate file from Writelog's.
        /// Each message goes on a new line with no timestamp. A null oTools or any write error is
        /// swallowed.
        /// </summary>
        private void WriteLogFile(string sMsg)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(oTools.ApplicationPath , "Log_outlook.txt"), "\r\n" + sMsg);
            }

            catch
            {

            }

        }
        /// <summary>
        /// Builds the query that reads a document's id and revision. It checks INFORMATION_SCHEMA
        /// for an INT_REV_NO column in DOC_INFO. When the column exists, the query aliases it as
        /// REVISION_NO, so the caller reads the same column name either way. The result is an empty
        /// string when the check fails or throws.
        /// </summary>
        private string GetDocQuery(int iObjectID)
        {
            #region Variable Declaration
            string szQuery = string.Empty;
            int ireturn = -1;
            System.Data.DataSet oDsSet = new DataSet();
            string[] scolumnCheck = new string[1];
            string sErr = string.Empty;
            #endregion Variable Declaration
            try
            {
                WriteLogFile("GetDocQuery : Enter GetDocQuery()");
                scolumnCheck[0] = "*,SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME  ='DOC_INFO' AND COLUMN_NAME='INT_REV_NO'";
                ireturn = oTools.GetData(oTools.Native, scolumnCheck, ref oDsSet, ref sErr);
                // Only a return of -1 counts as failure here. An empty result table still means
                // the column is absent and selects plain REVISION_NO.
                if (ireturn != -1 && oDsSet != null && oDsSet.Tables.Count > 0)
                {
                    if (oDsSet.Tables[0].Rows.Count > 0)
                        szQuery = "*,SELECT IDOC_ID,INT_REV_NO AS 'REVISION_NO'  FROM DOC_INFO WHERE IDOC_ID =" + (iObjectID);
                    else
                        szQuery = "*,SELECT IDOC_ID,REVISION_NO  FROM DOC_INFO WHERE IDOC_ID =" + (iObjectID);
                }
                else
                {
                    WriteLogFile(sErr);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "GetDocQuery", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
                WriteLogFile("GetDocQuery :" + ex.Message);

            }
            return szQuery;
        }




        /// <summary>
        /// First looks for a MAIL_BOX row of object type 13 for the mail and reads its OBJECT_ID as
        /// TRANS_ID. When there is none, it treats the number itself as a transmittal id and looks
        /// it up in TRANSMITTAL_MST. It returns true only when a TRANS_ID value parses, and writes
        /// that id into iTransID.
        /// </summary>
        private bool GetTransmittalreferenceNoFromMailBoady(int iMailIdentifier, ref int iTransID)
        {
            #region Variable Declaration
            bool bRetVal = false;
            string sErrorMessage = string.Empty;
            string[] sQuery = new string[1];
            string sStatus = string.Empty;
            DataSet oDs = new DataSet();
            #endregion Variable declaration
            try
            {
                sQuery[0] = "*,SELECT OBJECT_ID AS TRANS_ID FROM MAIL_BOX WHERE OBJECT_TYPE=" + (int)MenuItems.Transmittal + " AND MAIL_ID=" + iMailIdentifier;
                // Only -1 stops here with a message. Any other return proceeds to inspect the
                // DataSet.
                if (oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErrorMessage) == -1)
                {
                    MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return bRetVal;
                }
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    // The same DataSet and query array are reused, and the fallback's return value
                    // is not checked. The row test below decides the outcome.
                    sQuery[0] = "*, SELECT TRANS_ID FROM TRANSMITTAL_MST WHERE TRANS_ID  = " + iMailIdentifier;
                    oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErrorMessage);
                }
                if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    bRetVal = int.TryParse(oDs.Tables[0].Rows[0]["TRANS_ID"].ToString(), out iTransID);
                else
                    MessageBox.Show("This mail does not contain transmittal related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "GetTransmittalreferenceNoFromMailBoady", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }

            return bRetVal;

        }


        /// <summary>
        /// Opens the transmittal form modelessly for the id, and only when logged in. The locals
        /// declared at the top are not used.
        /// </summary>
        private void ShowTransmittalDetails(int iTransID)
        {
            #region Variable Declaration
            string[] sQuery = new string[1];
            string sErrorMessage = string.Empty;
            DataSet oDs = new DataSet();
            #endregion Variable declaration
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    Transmittal.frmTransmittal wndTransmittalProperties = new Transmittal.frmTransmittal(ref oTools, iTransID);
                    wndTransmittalProperties.Show();


                }
            }


            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ShowTransmittalDetails", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }


        }
        /// <summary>
        /// Returns the WBS id and order id for the task from WBS_DETAILS joined to WBS_HEADER,
        /// using the first row. Each id defaults to -1. int.Parse throws on a null or non-numeric
        /// value, and the exception is caught. So if WBS_ID parses but ORDER_ID does not, the
        /// result is (WBS_ID, -1).
        /// </summary>
        private Tuple<int, int> GetWBSIDAndOrderID(int itskid)
        {
            #region Variable Declaration
            string[] sQuery = new string[1];
            string sErrorMessage = string.Empty;
            int iRetVal = -1;
            int iWBSID = -1;
            int iProjectID = -1;
            DataSet oDs = new DataSet();
            #endregion Variable declaration
            try
            {

                sQuery[0] = "*,SELECT WH.WBS_ID,WH.ORDER_ID FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WD.WBS_ID=WH.WBS_ID WHERE WD.TASK_ID=" + itskid;
                iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErrorMessage);
                if (iRetVal != -1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    iWBSID = int.Parse(oDs.Tables[0].Rows[0]["WBS_ID"].ToString());
                    iProjectID = int.Parse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "GetWBSIDAndOrderID", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }

            }
            finally
            {

            }

            return Tuple.Create<int, int>(iWBSID, iProjectID);


        }
        /// <summary>
        /// Handles a context-menu click for MailID. It runs only for a positive mail id and a
        /// non-negative menu item, initialises the shared objects, and passes both values on to
        /// IDentifyClickedEvent. An initialisation failure shows its message and stops.
        /// </summary>
        public void ProcessMenuClick()
        {
            #region Variable declaration
            string sError = string.Empty;
            #endregion Variable declaration
            try
            {
                Writelog("\r\n\r\n=====================" + DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");
                Writelog("MailID = " + MailID.ToString() + "\r\nClickedMenuItem= " + ClickedMenuItem);
                if (MailID > 0 && ClickedMenuItem >= 0)
                {
                    Writelog("ProcessMenuClick(), Before initialiseTools");
                    if (!InitialiseTools(ref sError))
                    {
                        MessageBox.Show(sError, "WrenchENT", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    IDentifyClickedEvent(MailID, ClickedMenuItem);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "ProcessMenuClick", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
            }
        }

        /// <summary>
        /// Routes the clicked menu value. Document (0) and Task (1) go to ClickTaskOrDocument, and
        /// 2 and Transmittal (13) go to ShowTrasmittal. Every other value does nothing.
        /// </summary>
        private bool IDentifyClickedEvent(int iMailid, int iClickeditem)
        {
            #region Variable Declaration
            bool bRetVal = false;
            string sErrorMessage = string.Empty;
            #endregion Variable declaration
            try
            {
                Writelog("Enter IDentifyClickedEvent()");
                switch (iClickeditem)
                {
                    case (int)MenuItems.Document:
                    case (int)MenuItems.Task:
                        ClickTaskOrDocument(iMailid, iClickeditem);
                        break;

                    case 2:
                    case (int)MenuItems.Transmittal:
                        ShowTrasmittal(iMailid);
                        break;
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.Message, ex.Message, "IDentifyClickedEvent", "cSaveAndSend", "WrenchOutlookAddIn");
                }
                catch { }
            }

            return bRetVal;

        }
        #endregion Private Methods
    }


}
