/*
 * Resolves a mail identifier from Outlook to a linked Wrench document, task or transmittal and
 * opens that object's details window. A caller sets ToolsObject, ConnectionObject, CLientDllPath,
 * Status, iObjectType, MailID and ClickedMenuItem, then calls ProcessMenuClick or
 * ProcessOpenWithWrench. Both first run InitialiseTools, which reuses the supplied Tools and
 * connection or builds and connects new ones. The menu path dispatches on ClickedMenuItem. The
 * open-with path dispatches on iObjectType, which is looked up in MAIL_BOX when it is -1, or goes
 * straight to document details when Status is true. All lookups are SQL strings run through
 * oTools.GetData, and most failures are logged, shown in a message box or ignored rather than
 * thrown.
 */
using Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WrenchoutLookAddIn
{
    /// <summary>
    /// Holds no database state of its own: each lookup builds its query from the integer
    /// identifiers it is given, and results are read from the first row of the first table
    /// returned.
    /// </summary>
    public class cGotoObject
    {
        #region Enums
        /// <summary>
        /// Menu codes match the ObjectTypes codes number for number, so OpenInWrench can pass an
        /// object type where a menu code is expected and IDentifyClickedEvent can pass a menu code
        /// to ClickTaskOrDocument.
        /// </summary>
        public enum MenuItems : int
        {
            Document = 0,
            Task = 1,
            Transmittal = 13,
        }

        /// <summary>
        /// Codes as stored in MAIL_BOX.OBJECT_TYPE; Transmittal is also inlined into the MAIL_BOX
        /// filter in GetTransmittalreferenceNoFromMailBoady.
        /// </summary>
        public enum ObjectTypes : int
        {
            Document = 0,
            Task = 1,
            Transmittal = 13,
        }

        #endregion

        #region Variables

        /// <summary>
        /// Shared Tools instance used by every GetData call and passed by ref into each details
        /// form; supplied through ToolsObject or created in InitialiseTools.
        /// </summary>
        Tools oTools = null;
        /// <summary>
        /// Connection whose IsLogIn result gates every details form; a form opens only when it
        /// returns true.
        /// </summary>
        cWrenchConnection oConnection = null;
        string sLoginName = string.Empty;
        /// <summary>
        /// Set by OpenInWrench for transmittal objects so GetTransmittalreferenceNoFromMailBoady
        /// accepts the TRANSMITTAL_MST fallback even when ClickedMenuItem is not the Transmittal
        /// menu.
        /// </summary>
        bool bTransmittal = false;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// Gets or Sets Current clicked menu item 
        /// </summary>
        public Int32 ClickedMenuItem { get; set; }

        /// <summary>
        /// Gets or Sets MailID
        /// </summary>
        /// 
        public Int32 MailID { get; set; }


        /// <summary>
        /// conversion from outlook object to Tools Object
        /// </summary>
        public object ToolsObject
        {
            get
            {
                // Returns the same field that InitialiseTools fills, so reading this property
                // after initialisation yields the live Tools instance.
                return oTools;
            }
            set
            {
                // The cast throws InvalidCastException for any non-null value that is not a Tools;
                // null is stored as null and forces InitialiseTools to build a new instance.
                oTools = (Tools)value;
            }
        }
        /// <summary>
        /// conversion from outlook object to Connection Object
        /// </summary>
        public object ConnectionObject
        {
            get
            {
                return oConnection;
            }
            set
            {
                // Same casting rule as ToolsObject; a null or uninitialised connection makes
                // InitialiseTools reconnect from scratch.
                oConnection = (cWrenchConnection)value;
            }
        }
        /// <summary>
        /// Gets or Sets Object type
        /// </summary>
        public int iObjectType { get; set; }
        /// <summary>
        /// Client Config.dll path
        /// </summary>
        public string CLientDllPath { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves MailID and ClickedMenuItem at 0, so the properties must be set before calling
        /// ProcessMenuClick or ProcessOpenWithWrench; with MailID 0 both methods only log and
        /// return.
        /// </summary>
        public cGotoObject()
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The menu code is stored as given; ProcessMenuClick accepts any value above -1, but only
        /// 0, 1 and 13 lead to an action.
        /// </summary>
        public cGotoObject(int iMailIdentifier, int iMenuClicked)
        {
            MailID = iMailIdentifier;
            ClickedMenuItem = iMenuClicked;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Runs only when MailID is positive and a menu code is set; e.g. MailID 57 with
        /// ClickedMenuItem 1 initialises tools, subscribes the change events and opens the task
        /// linked to mail 57.
        /// </summary>
        public void ProcessMenuClick(bool bCheckInDocInfo)
        {
            string sErrorAndSQLString = string.Empty;
            try
            {
                Writelog("\r\n\r\n=====================" + DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");
                Writelog("MailID = " + MailID.ToString() + "\r\nClickedMenuItem= " + ClickedMenuItem.ToString());
                if ((MailID > 0) && (ClickedMenuItem > -1))
                {
                    Writelog("ProcessMenuClick(), Before initialiseTools");
                    // On failure the message box uses oTools.ApplicationName; InitialiseTools
                    // assigns a new Tools before connecting, so oTools is normally set here, and
                    // any exception is caught below and logged.
                    if (!InitialiseTools(ref sErrorAndSQLString))
                    {
                        MessageBox.Show(sErrorAndSQLString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Subscription happens before any form opens so revise and fast-track requests
                    // raised from those forms reach the handlers below; each call adds another
                    // pair of handlers to the Tools instance.
                    HandleEvents();
                    IDentifyClickedEvent(MailID, ClickedMenuItem, bCheckInDocInfo);
                }
            }
            catch (Exception ex)
            {
                Writelog("ProcessMenuClick() :" + ex.Message);
            }
        }

        /// <summary>
        /// Only MailID is checked here; ClickedMenuItem matters only later, in the transmittal
        /// fallback. This path does not call HandleEvents.
        /// </summary>
        public void ProcessOpenWithWrench()
        {
            string sErrorAndSQLString = string.Empty;
            try
            {
                Writelog("\r\n\r\n=====================" + DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");
                Writelog("MailID = " + MailID.ToString() + "\r\nClickedMenuItem= " + ClickedMenuItem.ToString());
                if ((MailID > 0))
                {
                    Writelog("ProcessMenuClick(), Before initialiseTools");
                    if (!InitialiseTools(ref sErrorAndSQLString))
                    {
                        MessageBox.Show(sErrorAndSQLString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // When Status is true, MailID is taken as a DOC_INFO IDOC_ID and no MAIL_BOX
                    // lookup happens; otherwise OpenInWrench resolves it as a mail identifier.
                    if (Status == true)
                    {
                        ShowDocumentDetailsForSaveAndSend(MailID);
                    }
                    else
                        OpenInWrench(MailID);
                }
            }
            catch (Exception ex)
            {
                Writelog("ProcessOpenWithWrench() :" + ex.Message);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Returns true when usable objects are in place. Supplied objects are kept only if
        /// ToolsObject is set, ConnectionObject is set and its InilializationSuccess is true;
        /// otherwise new objects are built and success depends on ConnectToWrenchSrv returning a
        /// positive value.
        /// </summary>
        private bool InitialiseTools(ref string sError)
        {
            bool bInitialisationSuccess = false;
            try
            {
                // The properties read back oTools and oConnection themselves, so this block keeps
                // the current objects and marks them usable.
                if (ToolsObject != null)
                {
                    oTools = (Tools)ToolsObject;
                    oConnection = (cWrenchConnection)ConnectionObject;
                    bInitialisationSuccess = true;
                }
                // Example: ToolsObject set but ConnectionObject null gives true above, then this
                // condition resets it to false and builds a fresh Tools and connection, so the
                // result rests on the connect call alone.
                if (((ToolsObject == null) || (ConnectionObject == null)) || (ConnectionObject != null && ((cWrenchConnection)ConnectionObject).InilializationSuccess == false))
                {
                    bInitialisationSuccess = false;
                    oTools = new Tools();
                    oConnection = new cWrenchConnection(ref oTools);
                    oConnection.sConfigPath = CLientDllPath;
                    if (oConnection.ConnectToWrenchSrv(ref sError) > 0)
                    {
                        ToolsObject = oTools;
                        ConnectionObject = oConnection;
                        bInitialisationSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text goes back to the caller, who shows it; the result stays false
                // because the flag was cleared before the new objects were built.
                sError = ex.Message;
            }
            return bInitialisationSuccess;
        }

        /// <summary>
        /// Wraps the message in a timestamped banner and appends it to Log_Gotoobject.txt in the
        /// application base directory, then again beside CLientDllPath; a failure in the second
        /// write, such as a null CLientDllPath, is swallowed after the first write has already
        /// happened.
        /// </summary>
        private void Writelog(string sMsg)
        {
            try
            {
                sMsg = "\r\n====================" + DateTime.Now.ToString() + "===================\r\n" + sMsg + "\r\n====================End=====================";

                File.AppendAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log_Gotoobject.txt"), sMsg);
                File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(CLientDllPath), "Log_Gotoobject.txt"), sMsg);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Uses iObjectType as preset by the caller unless it is -1, in which case the type of the
        /// first MAIL_BOX row is looked up. The auto-property defaults to 0, so a caller that never
        /// sets it takes the Document branch; codes outside 0, 1 and 13 open nothing.
        /// </summary>
        private void OpenInWrench(int iMailid)
        {
            try
            {
                if (iObjectType == -1)
                    iObjectType = GetObjectTypeFromMailIdentifier(iMailid);

                Writelog("Object Type :" + iObjectType);
                if (iObjectType >= 0)
                {
                    switch (iObjectType)
                    {
                        case (int)ObjectTypes.Document:

                            // The object type is passed as the menu code, which works because both
                            // enums share numbers; true enables the DOC_INFO fallback in
                            // ClickTaskOrDocument.
                            ClickTaskOrDocument(iMailid, iObjectType, true);
                            break;
                        case (int)ObjectTypes.Task:
                            ClickTaskOrDocument(iMailid, iObjectType, false);
                            break;
                        case (int)ObjectTypes.Transmittal:
                            // Set before ShowTrasmittal so the reference lookup may fall back to
                            // TRANSMITTAL_MST when MAIL_BOX has no transmittal row.
                            bTransmittal = true;
                            ShowTrasmittal(iMailid);
                            break;
                    }
                }
                Writelog("Open with finish");
            }
            catch (Exception Ex)
            {
                Writelog("Open with Exception :" + Ex.Message);
            }
        }

        /// <summary>
        /// Maps a menu code to an action: Document and Task go to ClickTaskOrDocument with the
        /// DOC_INFO fallback on for documents, Transmittal goes to ShowTrasmittal, and other codes
        /// do nothing.
        /// </summary>
        private bool IDentifyClickedEvent(int iMailid, int iClickeditem, bool bCheckInDocInfo)
        {
            bool bCheckedEvent = false;
            string sMessage = string.Empty;
            try
            {
                Writelog("Enter IDentifyClickedEvent()");
                switch (iClickeditem)
                {
                    case (int)MenuItems.Document:

                        ClickTaskOrDocument(iMailid, iClickeditem, true);
                        break;
                    case (int)MenuItems.Task:
                        ClickTaskOrDocument(iMailid, iClickeditem, false);
                        break;
                    case (int)MenuItems.Transmittal:
                        ShowTrasmittal(iMailid);
                        break;
                }

            }
            catch (Exception)
            {
            }

            return bCheckedEvent;
        }

        /// <summary>
        /// Finds the first MAIL_BOX row of type 0 or 1 for the mail and acts by that row and the
        /// menu. A task row on the Task menu opens task properties; on the Document menu it lists
        /// the documents attached to that task revision. A document row on the Document menu opens
        /// that document; on the Task menu it only shows a message.
        /// </summary>
        private void ClickTaskOrDocument(int iMailID, int iMenu, bool bCheckInDocInfo)
        {
            try
            {

                int iTask_ID = 0;
                int iDocID = 0;
                int iRevNo = 0;
                string[] sSqls = new string[1];
                string sErrorAndSQLString = string.Empty;
                DataSet odtTemp = new DataSet();
                bool bTask = false;
                bool bDocument = false;
                int iObjectID = 0;
                int iObjectType = 0;
                int iStatus = -1;

                // Only types 0 and 1 are selected, so a mail linked solely to a transmittal
                // returns no rows and ends in the "does not contain" message.
                sSqls[0] = "*,SELECT OBJECT_ID ,OBJECT_TYPE  FROM MAIL_BOX  WHERE MAIL_ID IN ( " + iMailID + ") AND OBJECT_TYPE IN (1,0)";

                iStatus = oTools.GetData(oTools.Native, sSqls, ref odtTemp, ref sErrorAndSQLString);
                if (iMenu == (int)MenuItems.Document)
                {
                    // With no MAIL_BOX row and the fallback enabled, the mail identifier is
                    // retried as a DOC_INFO IDOC_ID; the aliases OBJECT_ID and a constant 0 for
                    // OBJECT_TYPE let the code below treat the result as a document row unchanged.
                    if (!(odtTemp != null && odtTemp.Tables.Count >= 1 && odtTemp.Tables[0].Rows.Count >= 1))
                    {
                        if (bCheckInDocInfo)
                        {
                            iStatus = -1;
                            sSqls = new string[1];
                            sSqls[0] = "*, SELECT IDOC_ID AS OBJECT_ID, 0 AS OBJECT_TYPE FROM DOC_INFO WHERE IDOC_ID IN ( " + iMailID + ")";

                            iStatus = oTools.GetData(oTools.Native, sSqls, ref odtTemp, ref sErrorAndSQLString);
                        }
                    }
                }


                // iStatus comes from the last query run; a positive value means the query
                // succeeded, and for the Task menu only the MAIL_BOX query counts.
                if (iStatus > 0)
                {
                    if (odtTemp != null && odtTemp.Tables.Count > 0 && odtTemp.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is read, so when a mail has both a task and a
                        // document row the row order returned decides which wins; an unparsable
                        // type becomes 0 and is treated as a document.
                        int.TryParse(odtTemp.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(), out iObjectType);
                        int.TryParse(odtTemp.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectID);
                        // Any type other than 0 takes the task branch; the query above restricts
                        // types to 0 and 1.
                        if (iObjectType == (int)ObjectTypes.Document)
                        {
                            bDocument = true;
                        }
                        else
                        {
                            bTask = true;
                        }

                        if (bTask == true)
                        {
                            DataSet odtTemp2 = new DataSet();
                            DataSet odtTemp3 = new DataSet();
                            sSqls[0] = "*,SELECT TASK_ID ,TASK_REVNO  FROM WBS_DETAILS WHERE TASK_ID = " + iObjectID;
                            if (oTools.GetData(oTools.Native, sSqls, ref odtTemp2, ref sErrorAndSQLString) > 0)
                            {
                                if (odtTemp2 != null && odtTemp2.Tables.Count > 0 && odtTemp2.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(odtTemp2.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTask_ID);
                                    int.TryParse(odtTemp2.Tables[0].Rows[0]["TASK_REVNO"].ToString(), out iRevNo);
                                    if (iMenu == (int)MenuItems.Document)
                                    {
                                        // A task ID of 0 means the WBS_DETAILS value could not be
                                        // parsed, and nothing is shown.
                                        if (iTask_ID > 0)
                                        {
                                            // Selects document objects (OBJECT_TYPE 0) attached to
                                            // this task revision; the left join keeps rows whose
                                            // object has no DOC_INFO match, leaving IDOC_ID and
                                            // DOC_NO null for them.
                                            sSqls[0] = "*, SELECT WB.OBJECT_ID ,WB.REVISION_NO,DI.IDOC_ID ,DI.DOC_NO FROM WBS_OBJECTS WB LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID =WB.OBJECT_ID WHERE TASK_ID=" + iTask_ID + " AND TASK_REV_NO =" + iRevNo + " AND OBJECT_TYPE =0";
                                            if (oTools.GetData(oTools.Native, sSqls, ref odtTemp3, ref sErrorAndSQLString) > 0)
                                            {
                                                if (odtTemp3 != null && odtTemp3.Tables.Count > 0 && odtTemp3.Tables[0].Rows.Count > 0)
                                                {
                                                    // Example: a task revision with three documents
                                                    // opens frmDocumentList with all three and returns;
                                                    // with exactly one, that row's REVISION_NO replaces
                                                    // the task revision in iRevNo before the document
                                                    // opens.
                                                    if (odtTemp3.Tables[0].Rows.Count > 1)
                                                    {
                                                        frmDocumentList oDocList = new frmDocumentList(ref oTools, odtTemp3);
                                                        oDocList.Show();
                                                        return;
                                                    }
                                                    else if (odtTemp3.Tables[0].Rows.Count == 1)
                                                    {
                                                        int.TryParse(odtTemp3.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iDocID);
                                                        int.TryParse(odtTemp3.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevNo);


                                                        ShowDocumentDetails(iDocID, iRevNo);
                                                    }
                                                    else if ((odtTemp3.Tables[0].Rows.Count == 0))
                                                    {
                                                        MessageBox.Show("This mail does not contain any document, please click on task", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }
                                                }
                                            }
                                            else
                                                MessageBox.Show("This mail does not contain any document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                    else
                                    {

                                        // On the Task menu the task opens with the ID and revision
                                        // read from WBS_DETAILS, not the values from MAIL_BOX.
                                        ShowTaskProperties(iTask_ID, iRevNo);
                                    }
                                }
                            }
                        }
                        else if (bDocument == true)
                        {
                            // A document-linked mail clicked through the Task menu only reports
                            // that no task is attached.
                            if (iMenu != (int)MenuItems.Document)
                            {
                                MessageBox.Show("This mail does not contain any task, please click on document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                WriteLogFile("ClickTaskOrDocument : Before GetDocQuery()");
                                DataSet odtTemp3 = new DataSet();
                                // GetDocQuery picks whichever revision column DOC_INFO has and
                                // names it REVISION_NO in the result, so the reads below work for
                                // either schema.
                                sSqls[0] = GetDocQuery(iObjectID);
                                int iExe = oTools.GetData(oTools.Native, sSqls, ref odtTemp3, ref sErrorAndSQLString);
                                if (iExe > 0)
                                {
                                    if (odtTemp3 != null && odtTemp3.Tables.Count > 0 && odtTemp3.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(odtTemp3.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDocID);
                                        int.TryParse(odtTemp3.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevNo);
                                        ShowDocumentDetails(iDocID, iRevNo);
                                    }
                                }
                                else
                                {
                                    WriteLogFile("ClickTaskOrDocument : " + sErrorAndSQLString);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The query succeeded but returned no rows, so the message names the kind
                        // of object the chosen menu asked for.
                        if (iMenu == (int)MenuItems.Document)
                            MessageBox.Show("This mail does not contain any document related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show("This mail does not contain any task related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                { MessageBox.Show(sErrorAndSQLString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
            }
            catch (Exception ex)
            {
                // Exceptions from this path go to Log_outlook.txt through WriteLogFile, not to the
                // Writelog files.
                WriteLogFile("ClickTaskOrDocument-Exception : " + ex.Message);
            }
        }
        /// <summary>
        /// Opens a document when the caller already holds its IDOC_ID, skipping MAIL_BOX; the
        /// latest revision column chosen by GetDocQuery supplies the revision, and query errors are
        /// written to Log_outlook.txt.
        /// </summary>
        private void ShowDocumentDetailsForSaveAndSend(int iDocId)
        {
            DataSet odtTemp3 = new DataSet();
            string[] sSqls = new string[1];
            string sErrorAndSQLString = string.Empty;
            int iDocID = 0;
            int iRevNo = 0;
            try
            {

                sSqls[0] = GetDocQuery(iDocId);
                int iExe = oTools.GetData(oTools.Native, sSqls, ref odtTemp3, ref sErrorAndSQLString);
                if (iExe > 0)
                {
                    if (odtTemp3 != null && odtTemp3.Tables.Count > 0 && odtTemp3.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(odtTemp3.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDocID);
                        int.TryParse(odtTemp3.Tables[0].Rows[0]["REVISION_NO"].ToString(), out iRevNo);
                        ShowDocumentDetails(iDocID, iRevNo);
                    }
                }
                else
                {
                    WriteLogFile("ClickTaskOrDocument : " + sErrorAndSQLString);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the document details form without blocking, so the call returns at once; if
        /// IsLogIn returns false nothing is shown and the error text is not reported.
        /// </summary>
        private void ShowDocumentDetails(int iDocID, int iRevNo)
        {
            string sErrorMessage = string.Empty;
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    Document.frmDocDetails oDocDetails = new Document.frmDocDetails(ref oTools, iDocID, iRevNo);
                    oDocDetails.bCalledFromOutlook = true;
                    oDocDetails.Show();
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Resolves the WBS and order the task belongs to and opens the task form in ViewObject
        /// mode; if that lookup finds nothing, both IDs stay -1 and the form still opens with them.
        /// </summary>
        private void ShowTaskProperties(int iTSKID, int iRevNo)
        {
            int iWBS_ID = -1;
            int iOrder_ID = -1;
            string sErrorMessage = string.Empty;
            try
            {
                if (oConnection.IsLogIn(ref sErrorMessage))
                {
                    Tuple<int, int> IDs = GetWBSIDAndOrderID(iTSKID);
                    iWBS_ID = IDs.Item1;
                    iOrder_ID = IDs.Item2;



                    WorkBreakdown.frmTaskDetails oTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools);
                    oTaskDetails.IWBS_ID = iWBS_ID;
                    oTaskDetails.ITask_ID = iTSKID;
                    // The remaining fields are zeroed and multiple update is off so the form opens
                    // for a single task, flagged as called from Outlook.
                    oTaskDetails.ISlNo = 0;
                    oTaskDetails.iOrder_ID = iOrder_ID;
                    oTaskDetails.iSummaryTask = 0;
                    oTaskDetails.iTasklevel = 0;
                    oTaskDetails.iIsForDocument = 0;
                    oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.ViewObject;
                    oTaskDetails.bMultipleUpdate = false;
                    oTaskDetails.bCalledFromOutlook = true;
                    oTaskDetails.Show();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns (WBS_ID, ORDER_ID) from the first row joining the task to its WBS header, or
        /// (-1, -1) when the query fails or returns no rows. int.Parse throws on non-numeric text
        /// and the exception is caught, so a parsed WBS_ID with a bad ORDER_ID yields (WBS_ID, -1).
        /// </summary>
        private Tuple<int, int> GetWBSIDAndOrderID(int itskid)
        {
            string[] sSqls = new string[1];
            string sErrorAndSQLString = string.Empty;
            int iResult = -1;
            int iWBSId = -1;
            int iOrderId = -1;

            DataSet dt = new DataSet();
            try
            {
                sSqls[0] = "*,SELECT WH.WBS_ID,WH.ORDER_ID FROM WBS_DETAILS WD INNER JOIN WBS_HEADER WH ON WD.WBS_ID=WH.WBS_ID WHERE WD.TASK_ID=" + itskid;
                iResult = oTools.GetData(oTools.Native, sSqls, ref dt, ref sErrorAndSQLString);
                if (iResult != -1 && dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                {
                    iWBSId = int.Parse(dt.Tables[0].Rows[0]["WBS_ID"].ToString());
                    iOrderId = int.Parse(dt.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }
            }
            catch (Exception Ex)
            {

            }
            return Tuple.Create(iWBSId, iOrderId);
        }
        /// <summary>
        /// Opens a transmittal only when its ID could be resolved; iTranid starts at -1 and the
        /// lookup reports success separately from the ID.
        /// </summary>
        private void ShowTrasmittal(int iMailid)
        {
            int iTranid = -1;
            try
            {
                if (GetTransmittalreferenceNoFromMailBoady(iMailid, ref iTranid))
                {
                    ShowTransmittalDetails(iTranid);
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Looks for the first MAIL_BOX row of type 13 for the mail and returns its object ID
        /// through iTransID. With no such row, and only when the Transmittal menu was clicked or
        /// OpenInWrench set bTransmittal, the identifier is retried as a TRANSMITTAL_MST TRANS_ID;
        /// otherwise a message is shown.
        /// </summary>
        private bool GetTransmittalreferenceNoFromMailBoady(int iMailIdentifier, ref int iTransID)
        {
            bool bisGetTransmittal = false;
            string sErrorMessage = string.Empty;
            string[] sSqls = new string[1];
            string sErrorAndSQLString = string.Empty;
            int iStatus = -1;
            DataSet odtTemp = new DataSet();
            try
            {

                sSqls[0] = "*,SELECT OBJECT_ID AS TRANS_ID FROM MAIL_BOX WHERE OBJECT_TYPE=" + (int)ObjectTypes.Transmittal + " AND MAIL_ID=" + iMailIdentifier;
                iStatus = oTools.GetData(oTools.Native, sSqls, ref odtTemp, ref sErrorAndSQLString);

                if (iStatus != -1 && odtTemp != null && odtTemp.Tables.Count > 0 && odtTemp.Tables[0].Rows.Count > 0)
                {
                    // TryParse sets iTransID to 0 on failure, and the method then returns false so
                    // the caller opens nothing.
                    if (int.TryParse(odtTemp.Tables[0].Rows[0]["TRANS_ID"].ToString(), out iTransID))
                    {
                        bisGetTransmittal = true;
                    }
                }
                else if (iStatus == -1)
                {
                    MessageBox.Show(sErrorAndSQLString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (iStatus > 0 && odtTemp != null && odtTemp.Tables.Count > 0 && odtTemp.Tables[0].Rows.Count == 0)
                {
                    if (ClickedMenuItem == (int)MenuItems.Transmittal || bTransmittal)
                    {
                        sSqls[0] = "*, SELECT TRANS_ID FROM TRANSMITTAL_MST WHERE TRANS_ID  = " + iMailIdentifier;

                        iStatus = oTools.GetData(oTools.Native, sSqls, ref odtTemp, ref sErrorAndSQLString);

                        if (iStatus != -1 && odtTemp != null && odtTemp.Tables.Count > 0 && odtTemp.Tables[0].Rows.Count > 0)
                        {
                            if (int.TryParse(odtTemp.Tables[0].Rows[0]["TRANS_ID"].ToString(), out iTransID))
                            {
                                bisGetTransmittal = true;
                            }
                        }
                        else {
                            MessageBox.Show("This mail does not contain transmittal related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("This mail does not contain transmittal related object(s)", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exTransSend)
            {
            }
            return bisGetTransmittal;
        }

        /// <summary>
        /// Opens the transmittal form without blocking, and only after IsLogIn succeeds; a failed
        /// login shows nothing.
        /// </summary>
        private void ShowTransmittalDetails(int iTransID)
        {
            string[] sSqls = new string[1];
            string sErrorAndSQLString = string.Empty;
            DataSet odtTemp = new DataSet();
            try
            {
                if (oConnection.IsLogIn(ref sErrorAndSQLString))
                {
                    Transmittal.frmTransmittal oTransmittal = new Transmittal.frmTransmittal(ref oTools, iTransID);
                    oTransmittal.bCalledFromOutlook = true;
                    oTransmittal.Show();
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Reads the type of the first MAIL_BOX row for the mail, with no type filter, and returns
        /// -1 when the query fails, returns no rows or the value is not numeric.
        /// </summary>
        private int GetObjectTypeFromMailIdentifier(int iMailIdentifief)
        {
            string[] sSqls = new string[1];
            DataSet odtTemp = new DataSet();
            string sErrorAndSQLString = string.Empty;
            int iStatus = -1;
            int iObjectType = -1;
            try
            {
                sSqls[0] = "*,SELECT OBJECT_TYPE FROM MAIL_BOX WHERE  MAIL_ID=" + iMailIdentifief;
                iStatus = oTools.GetData(oTools.Native, sSqls, ref odtTemp, ref sErrorAndSQLString);

                if (iStatus != -1 && odtTemp != null && odtTemp.Tables.Count > 0 && odtTemp.Tables[0].Rows.Count > 0)
                {
                    // TryParse yields 0 on failure, which would read as Document, so the value is
                    // reset to -1 to keep the not-found meaning for OpenInWrench.
                    if (!int.TryParse(odtTemp.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(), out iObjectType))
                    {
                        iObjectType = -1;
                    }
                }
            }
            catch (Exception exject)
            {
            }
            return iObjectType;
        }

        /// <summary>
        /// Builds a map from menu code to caption for the three menu items; its keys are the
        /// MenuItems values that ClickedMenuItem accepts.
        /// </summary>
        public Dictionary<int, string> GetMenuIDAndName()
        {
            Dictionary<int, string> dtMenuDetails = new Dictionary<int, string>();
            try
            {
                dtMenuDetails.Add((int)MenuItems.Document, "DOCUMENT");
                dtMenuDetails.Add((int)MenuItems.Task, "TASK");
                dtMenuDetails.Add((int)MenuItems.Transmittal, "TRANSMITTAL");
            }
            catch (Exception Ex)
            {
            }
            return dtMenuDetails;
        }

        /// <summary>
        /// Returns the query that reads a document's ID and revision. If DOC_INFO has an INT_REV_NO
        /// column it is aliased to REVISION_NO, otherwise REVISION_NO is used, so readers need one
        /// column name. On query failure or exception the result is an empty string.
        /// </summary>
        private string GetDocQuery(int iObjectID)
        {
            string sSQL = string.Empty;
            int iResult = -1;
            DataSet Dt = new DataSet();
            string[] sSqls = new string[1];
            string sErrAndSQLStr = string.Empty;
            try
            {
                WriteLogFile("GetDocQuery : Enter GetDocQuery()");
                //Check DOC_INFO table has INT_REV_NO  column
                sSqls[0] = "*,SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME  ='DOC_INFO' AND COLUMN_NAME='INT_REV_NO'";
                iResult = oTools.GetData(oTools.Native, sSqls, ref Dt, ref sErrAndSQLStr);
                // A successful schema query with zero rows means the column is absent; only a
                // failed query leaves sSQL empty.
                if (iResult != -1 && Dt != null && Dt.Tables.Count > 0)
                {
                    if (Dt.Tables[0].Rows.Count > 0)
                        sSQL = "*,SELECT IDOC_ID,INT_REV_NO AS 'REVISION_NO'  FROM DOC_INFO WHERE IDOC_ID =" + iObjectID + "";
                    else
                        sSQL = "*,SELECT IDOC_ID,REVISION_NO  FROM DOC_INFO WHERE IDOC_ID =" + iObjectID + "";
                }
                else
                {
                    WriteLogFile(sErrAndSQLStr);
                }

            }
            catch (Exception ex)
            {
                WriteLogFile("GetDocQuery :" + ex.Message);
            }
            return sSQL;
        }

        /// <summary>
        /// Appends the bare message to Log_outlook.txt under oTools.ApplicationPath, with no
        /// timestamp; if oTools is null the resulting exception is swallowed.
        /// </summary>
        private void WriteLogFile(string sMsg)
        {
            try
            {
                File.AppendAllText(Path.Combine(oTools.ApplicationPath, "Log_outlook.txt"), "\r\n" + sMsg);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Connects the revise and fast-track events of the shared Tools to handlers that pass the
        /// event data to the change-management code.
        /// </summary>
        private void HandleEvents()
        {
            oTools.ReviseDocuments += new Tools.Revise_Documents(oTools_ReviseDocuments);
            oTools.FastTrackDocuments += new Tools.Fasttrack_Documents(oTools_FastTrackDocuments);
        }

        /// <summary>
        /// Creates a change-management object per event and passes the selected objects and the
        /// caller code; exceptions are not caught here and reach the code that raised the event.
        /// </summary>
        private void oTools_FastTrackDocuments(object Sender, DCRArgs DCRArguments)
        {
            ChangeManagement.CChangeManagement oDCR_Update = new ChangeManagement.CChangeManagement(ref oTools);
            oDCR_Update.FastTrackDCR(DCRArguments.voDtObjects, DCRArguments.viCalledFrom);
        }

        /// <summary>
        /// Same pattern as the fast-track handler, but exceptions from revising are swallowed.
        /// </summary>
        private void oTools_ReviseDocuments(object Sender, DCRArgs DCRArguments)
        {
            try
            {
                ChangeManagement.CChangeManagement oDCR_Update = new ChangeManagement.CChangeManagement(ref oTools);
                oDCR_Update.ReviseDocument(DCRArguments.voDtObjects);
            }
            catch
            {
            }
        }

        #endregion

    }
}
