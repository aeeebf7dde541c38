/*
 * Adds files chosen in the mail add-in to the document store, either one at a time or in bulk. A
 * caller sets AttachmentSavedPaths, ClickedMenuItem, CLientDllPath and, optionally, ToolsObject
 * and ConnectionObject, then calls ProcessMenuClick or ProcessMenuClickForSelectedAttachments.
 * Each entry point runs the same steps in order. It fills a pick list of the files, gets a working
 * connection, and then dispatches on the menu item. For more than one file, the bulk form is
 * prepared with the genealogy data and a default revision series, and its grid is filled from the
 * pick list's checked rows while the form loads. Failures are mostly written to the log and not
 * rethrown.
 */
using System;

using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using Document;

namespace WrenchoutLookAddIn
{
    /// <summary>
    /// Groups the add-in's option enums as nested types, so each is written with this class as a
    /// prefix, for example CEnumerator.ReturnCode.Success.
    /// </summary>
    public class CEnumerator
    {
        /// <summary>
        /// Contains the Option for database transaction 
        /// </summary>
        public enum DBTransactionCode
        {
            /// <summary>
            /// Begin the database transaction
            /// </summary>
            Begin = 0,
            /// <summary> 
            /// Commit the database transaction
            /// </summary>
            Commit = 1,
            /// <summary>
            /// Rollback the database transaction
            /// </summary>
            Rollback = 2
        }

        /// <summary>
        /// Contains the Return Type
        /// </summary>
        public enum ReturnCode
        {
            /// <summary>
            /// Success is the only positive member and Failure is negative, so a greater-than-zero
            /// test on these values picks out Success alone.
            /// </summary>
            Empty = 0,
            Success = 1,
            Failure = -1
        }
        /// <summary>
        /// Contains the Option for the Open Button on the OpenFileDialog
        /// </summary>
        public enum ButtonOption
        {
            Open = 0,
            Select = 1
        }
        /// <summary>
        /// Contains the Application Name for the registered Application
        /// </summary>
        public enum Application_Name
        {
            MSWord = 0,
            Autocad = 1,
            MSExcel = 2,
            MicroStation = 3
        }
        /// <summary>
        /// Wrench Specific
        /// </summary>
        public enum OperationMode
        {
            /// <summary>
            /// To Just View Document
            /// </summary>
            View = 0,
            /// <summary>
            /// To Check Out the Document attached to Object in Wrench
            /// </summary>
            CheckOut = 1,
            /// <summary>
            /// To Check In the Document attached to Object in Wrench
            /// </summary>
            CheckIn = 2,
            /// <summary>
            /// To Add file from MSOffice, AutoCAD, MicroStation to Wrench as Attachment
            /// </summary>
            AddAsAttachment = 3,
            /// <summary>
            /// To Add file from MSOffice, AutoCAD, MicroStation to Wrench as Comments 
            /// </summary>
            AddAsComment = 4,
            /// <summary>
            /// To Replace the File attached to Object in Wrench
            /// </summary>
            Replace = 5,
            /// <summary>
            /// To Send Document to Other Wrench User
            /// </summary>
            Send = 6,
            /// <summary>
            /// To Undo CheckOut for the Document attached to Object in Wrench
            /// </summary>
            UndoCheckOut = 7
        }
    }

    public class cAddAttachments
    {
        #region Data Members
        /// <summary>
        /// Shared with the connection and the document forms. It is replaced by a new instance when
        /// InitialiseTools has to reconnect.
        /// </summary>
        Shared.Tools oTools = null;
        cWrenchConnection oConnection = null;
        string sLoginName = string.Empty;
        /// <summary>
        /// The full list of paths the caller supplied, set through AttachmentSavedPaths. Both entry
        /// points read it without a null check; a null here ends up as a logged exception.
        /// </summary>
        string[] sAttachmentPaths = null;
        /// <summary>
        /// Pick list built by ChooseFilesForAdding, with one row per path. FillFiles later reads
        /// only the rows whose IS_CHECKED is 1.
        /// </summary>
        DataTable oDtChooseFiles = null;

        /// <summary>
        /// Held in a field rather than a local so HandleMultipleDocumentAddWindowLoadEvent can
        /// reach the form's private members while it loads.
        /// </summary>
        Document.frmBulkDocumentHandling oAddMultipleDocument = null;

        /// <summary>
        /// Only the value 0 leads to an action in IDentifyClickedEvent. A negative value makes
        /// ProcessMenuClick return before anything is shown.
        /// </summary>
        public int ClickedMenuItem { get; set; }

        public string[] AttachmentSavedPaths
        {
            get
            {
                return this.sAttachmentPaths;
            }
            set
            {
                this.sAttachmentPaths = value;
            }
        }

        public Object ToolsObject
        {
            get
            {
                return this.oTools;
            }
            set
            {
                // The setter casts, so assigning an object of any other type throws
                // InvalidCastException.
                this.oTools = (Shared.Tools)value;
            }
        }

        public Object ConnectionObject
        {
            get
            {
                return this.oConnection;
            }
            set
            {
                this.oConnection = (cWrenchConnection)value;
            }
        }

        /// <summary>
        /// Used both as the connection's configuration path and, through its directory, as the
        /// second log location.
        /// </summary>
        public string CLientDllPath { get; set; }

        /// <summary>
        /// These three defaults are filled by DefaultRevisionSeries and copied into every row
        /// FillFiles adds. They keep 0 or empty when the query returns nothing.
        /// </summary>
        private int iDefaultRevID = 0;
        private int iDefaultInTRevNo = 0;
        private string sDefaultRevNo = string.Empty;


        #endregion

        #region Constructor

        public cAddAttachments()
        {
            try
            {
            }
            catch { }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This will control the navigation function based on the menu clicked
        /// </summary>
        public void ProcessMenuClick()
        {
            string sError = string.Empty;
            try
            {
                Writelog("\r\n\r\n=====================" + System.DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");

                // The file list is shown before any connection is made. If the user cancels it,
                // ChooseFilesForAdding returns -1 and no connection or form follows.
                if (ClickedMenuItem >= 0)
                {
                    #region IDentify The MenuItem Clicked

                    if (ChooseFilesForAdding(ref sError) > 0)
                    {
                        #region Create Tools Object

                        Writelog("ProcessMenuClick() AddAttachments, Before initialiseTools");
                        if (!InitialiseTools(ref sError))
                        {
                            // This relies on oTools being non-null after a failed InitialiseTools,
                            // which holds because that method creates a new Tools before it tries
                            // to connect.
                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        #endregion

                        IDentifyClickedEvent(ClickedMenuItem);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the whole flow end here and are only logged; the user sees no
                // message.
                Writelog("ProcessMenuClick() :" + ex.Message);
            }
        }


        public void ProcessMenuClickForSelectedAttachments()
        {
            string sError = string.Empty;
            try
            {
                Writelog("\r\n\r\n=====================" + System.DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");

                // Passing true to ChooseFilesForAdding skips the selection dialog and marks every
                // path as checked, so all of them reach FillFiles.
                if (sAttachmentPaths.Length > 0)
                {
                    #region IDentify The MenuItem Clicked

                    if (ChooseFilesForAdding(ref sError, true) > 0)
                    {
                        #region Create Tools Object

                        Writelog("ProcessMenuClick() AddAttachments, Before initialiseTools");
                        if (!InitialiseTools(ref sError))
                        {
                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        #endregion

                        IDentifyClickedEvent(ClickedMenuItem);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Writelog("ProcessMenuClickForSelectedAttachments() :" + ex.Message);
            }
        }

        /// <summary>
        /// This will Initialise the shared Tools and Connection object
        /// </summary>
        private bool InitialiseTools(ref string sError)
        {
            bool blnReturn = false;

            try
            {
                // ToolsObject returns oTools itself, so these assignments keep existing objects
                // the caller injected.
                if (ToolsObject != null)
                {
                    oTools = (Shared.Tools)ToolsObject;
                    oConnection = (cWrenchConnection)ConnectionObject;
                    blnReturn = true;
                }

                // Rebuilds both objects when either is missing or the connection reports a failed
                // initialisation. For example, with Tools set and Connection null, the block above
                // sets true and this block resets it to false and creates a new pair.
                if (ToolsObject == null || ConnectionObject == null || (ConnectionObject != null && ((cWrenchConnection)ConnectionObject).InilializationSuccess == false))
                {
                    blnReturn = false;
                    oTools = new Shared.Tools();
                    oConnection = new cWrenchConnection(ref oTools);
                    oConnection.sConfigPath = CLientDllPath;
                    if (oConnection.ConnectToWrenchSrv(ref sError) > 0)
                    {
                        // Writing the new pair back through the properties lets the caller read
                        // the live objects from ToolsObject and ConnectionObject for later calls.
                        ToolsObject = oTools;
                        ConnectionObject = oConnection;
                        blnReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text goes out through sError and the result stays false, so the
                // caller shows it in a message box.
                sError = ex.Message;
            }
            return blnReturn;
        }

        /// <summary>
        /// This will write the Log into Log_Gotoobject.txt in the application folder and in the client dll folder
        /// </summary>
        private void Writelog(string sMsg)
        {
            try
            {
                // Each entry is wrapped in a timestamped header and an End footer, so callers that
                // add their own timestamp line get two.
                sMsg = "\r\n====================" + System.DateTime.Now.ToString() + "===================\r\n" + sMsg + "\r\n====================End=====================";
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Log_Gotoobject.txt"), sMsg);
                // If CLientDllPath is null, GetDirectoryName returns null and Path.Combine throws.
                // The empty catch swallows that after the first file has already been written.
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(CLientDllPath), "Log_Gotoobject.txt"), sMsg);
            }
            catch { }
        }

        /// <summary>
        /// This will Identify the Clicked Menu Item and will call the respective function
        /// </summary>
        /// <param name="iClickeditem"></param>
        private bool IDentifyClickedEvent(int iClickeditem)
        {
            bool blnReturn = false;
            string sError = string.Empty;

            try
            {
                Writelog("Enter IDentifyClickedEvent()");

                // Dispatches on the text form of the number; only "0" is handled, and any other
                // value does nothing.
                switch (iClickeditem.ToString())
                {
                    case "0":
                        AddToWrench();
                        break;
                }
            }
            catch { }
            // Stays false on every path; the callers ignore it.
            return blnReturn;
        }

        private void AddToWrench()
        {
            string sError = string.Empty;
            try
            {
                // Nothing is shown when the connection reports no login. The error text filled in
                // sError is not displayed.
                if (oConnection.IsLogIn(ref sError))
                {
                    // The form is chosen from the number of supplied paths, not the number
                    // checked. More than one path opens the bulk form, exactly one opens the
                    // single-document form, and zero opens nothing.
                    if (sAttachmentPaths.Length > 1)
                    {
                        #region Bulk Add

                        string sErroMessage = string.Empty;

                        int iReturnCode = 0;
                        // Neither return code is tested, so the bulk form opens even if a query
                        // fails. In that case the revision defaults keep whatever values they
                        // already had.
                        iReturnCode = SetGenealogyDetailsInToolsClass(ref sErroMessage);
                        iReturnCode = DefaultRevisionSeries();

                        oAddMultipleDocument = new Document.frmBulkDocumentHandling(ref oTools);
                        oAddMultipleDocument.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.OfficeAdd;
                        oAddMultipleDocument.WindowState = FormWindowState.Normal;
                        oAddMultipleDocument.iExGenoKey = 0;
                        oAddMultipleDocument.iExWorkflowid = 0;
                        oAddMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                        // The Load handler must be attached before ShowDialog, because Load fires
                        // as the dialog opens and that is when the grid gets filled.
                        oAddMultipleDocument.Load += new System.EventHandler(this.HandleMultipleDocumentAddWindowLoadEvent);
                        // ShowDialog blocks until the user closes the form, so BringToFront and
                        // Dispose run only afterwards.
                        oAddMultipleDocument.ShowDialog();
                        oAddMultipleDocument.BringToFront();
                        oAddMultipleDocument.Dispose();
                        #endregion
                    }
                    else if (sAttachmentPaths.Length == 1)
                    {
                        // Uses the first supplied path directly; the pick list is not consulted
                        // here.
                        Document.frmAddDocument frm = new Document.frmAddDocument(ref oTools, sAttachmentPaths[0].ToString(), Shared.Enumerators.AddFileType.Normal);
                        frm.ShowDialog();
                        frm.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Writelog("AddToWrench() :" + ex.Message);
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private int CreateDataTableForChooseFiles(ref string sEr)
        {
            // Returns 1 when the table is built and -1 with the exception text in sEr otherwise,
            // so callers test for greater than zero.
            int iReturn = 1;
            try
            {
                oDtChooseFiles = new DataTable();
                oDtChooseFiles.Columns.Add("SL_NO", typeof(System.Int32)); 
                // FILE_PATH and FILE_NAME get no explicit type, so they are string columns.
                oDtChooseFiles.Columns.Add("FILE_PATH");
                oDtChooseFiles.Columns.Add("ICON", typeof(System.Drawing.Icon));
                oDtChooseFiles.Columns.Add("IS_CHECKED", typeof(System.Int32));
                oDtChooseFiles.Columns.Add("FILE_NAME");
                oDtChooseFiles.AcceptChanges();
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sEr = ex.Message;
                Writelog("CreateDataTableForChooseFiles() :" + ex.Message);
            }
            return iReturn;
        }

        /// <summary>
        /// Returns 1 only when the rows were built and either bFileChoosed is true or the user
        /// pressed OK. Returns -1 on cancel or on any exception.
        /// </summary>
        private int ChooseFilesForAdding(ref string sEr,bool bFileChoosed=false)
        {
            int iReturn = -1;
            try
            {
                if (CreateDataTableForChooseFiles(ref sEr) > 0)
                {
                    DataRow dr = null;
                    // Serial numbers start at 1 in input order, so two paths a.docx and b.xlsx get
                    // SL_NO 1 and 2.
                    int iSL = 1;
                    foreach (string s in sAttachmentPaths)
                    {
                        dr = oDtChooseFiles.NewRow();
                        dr["SL_NO"] = iSL++; 
                        dr["FILE_PATH"] = s;
                        // ExtractAssociatedIcon throws for a missing file. That aborts the whole
                        // loop, and the method returns -1 with the message in sEr.
                        dr["ICON"] = System.Drawing.Icon.ExtractAssociatedIcon(s);
                        dr["IS_CHECKED"] = bFileChoosed ? 1 : 0;
                        dr["FILE_NAME"] = Path.GetFileName(s);
                        oDtChooseFiles.Rows.Add(dr);
                    }
                    if (!bFileChoosed)
                    {
                        frmSelectAttachmentsForAddToWrench frm = new frmSelectAttachmentsForAddToWrench();
                        // The form receives this same table object, so whatever the form does to
                        // its IS_CHECKED values is what FillFiles reads later.
                        frm.GetSetFileSelectTable = this.oDtChooseFiles;
                        frm.ShowDialog();
                        if (frm.IsOkbuttonclicked)
                            iReturn = 1;
                        frm.Dispose();
                    }
                    else
                        iReturn = 1;
                }
            }
            catch (Exception ex)
            {
                sEr = ex.Message;
                Writelog("ChooseFilesForAdding() :" + ex.Message);
            }
            return iReturn;
        }

        private int SetGenealogyDetailsInToolsClass(ref string sEr)
        {
            System.Collections.Generic.List<string> slstSQLQueries = new System.Collections.Generic.List<string>();
            int iReturnCode = -1;
            string[] sSqlQuary = new string[1];
            sEr = string.Empty;
            // The static genealogy DataSet is replaced before the query runs, so earlier genealogy
            // data is gone even if the query fails.
            Shared.Tools.oDsGenealogy = new DataSet();
            try
            {
                // IMAGE_INDEX is 0 for level -2, OBJECT + 1 for level -1 (object 3 gives 4), and
                // 11 for every other level.
                slstSQLQueries.Add("*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY,"
                + "0 as IS_P_FOLDER_ITEM, "
                + " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, "
                + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,"
                + "GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR "
                + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN  0 WHEN  GENEALOGY.LEVEL_NUMBER = -1 THEN  GENEALOGY.OBJECT + 1 ELSE  11 END AS IMAGE_INDEX "
                + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 "
                + "AND GENEALOGY.OBJECT<>2 AND GENEALOGY.OBJECT<>8 AND GENEALOGY.OBJECT<>17 AND GENEALOGY.OBJECT<>26 ");

                // Returns whatever GetData returns, or -1 if it throws.
                iReturnCode = oTools.GetData(oTools.Native, slstSQLQueries.ToArray(), ref Shared.Tools.oDsGenealogy, ref sEr);
            }
            catch (Exception ex)
            {
                sEr = ex.Message;
                Writelog("SetGenealogyDetailsInToolsClass() :" + ex.Message);
            }
            return iReturnCode;
        }

        private void HandleMultipleDocumentAddWindowLoadEvent(object sender, EventArgs e)
        {
            try
            {
                System.Reflection.FieldInfo oFieldInfo = null;
                DataSet oDsGrid = new DataSet();
                DevExpress.XtraNavBar.NavBarItem oNavBarItem = new DevExpress.XtraNavBar.NavBarItem();
                DevExpress.XtraNavBar.NavBarGroup oNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
                ToolStripButton oToolStripButton = new ToolStripButton();

                // Private members of the bulk form are looked up by name through reflection. If a
                // name is not found, GetField returns null, and the next GetValue throws into the
                // catch, which skips every later step.
                oFieldInfo = oAddMultipleDocument.GetType().GetField("oDsGrid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // This is the form's own DataSet instance, so rows FillFiles adds go straight into
                // the form's data.
                oDsGrid = (DataSet)oFieldInfo.GetValue(oAddMultipleDocument);

                // Filling runs before the control lookups, so the grid rows are in place even if a
                // later lookup fails.
                FillFiles(ref oDsGrid);

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarItemGenOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarItem = (DevExpress.XtraNavBar.NavBarItem)oFieldInfo.GetValue(oAddMultipleDocument);
                // The four option items below are enabled, the three groups after them are hidden,
                // and the two toolbar buttons are enabled.
                oNavBarItem.Enabled = true;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarItemProperties", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarItem = (DevExpress.XtraNavBar.NavBarItem)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarItem.Enabled = true;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarItemNumbOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarItem = (DevExpress.XtraNavBar.NavBarItem)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarItem.Enabled = true;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarItemWFOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarItem = (DevExpress.XtraNavBar.NavBarItem)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarItem.Enabled = true;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navItemTaskProperties", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarGroup = (DevExpress.XtraNavBar.NavBarGroup)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarGroup.Visible = false;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarGroupRoutingOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarGroup = (DevExpress.XtraNavBar.NavBarGroup)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarGroup.Visible = false;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("navBarGroup2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oNavBarGroup = (DevExpress.XtraNavBar.NavBarGroup)oFieldInfo.GetValue(oAddMultipleDocument);
                oNavBarGroup.Visible = false;


                oFieldInfo = oAddMultipleDocument.GetType().GetField("tbnAddtoWrench", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oToolStripButton = (ToolStripButton)oFieldInfo.GetValue(oAddMultipleDocument);
                oToolStripButton.Enabled = true;

                oFieldInfo = oAddMultipleDocument.GetType().GetField("tbnUpdateCustom", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                oToolStripButton = (ToolStripButton)oFieldInfo.GetValue(oAddMultipleDocument);
                oToolStripButton.Enabled = true;


            }
            catch (Exception ex)
            {
                Writelog("HandleMultipleDocumentAddWindowLoadEvent() :" + ex.Message);
            }
        }

        private void FillFiles(ref DataSet oDsGrid)
        {
            string sFilePath = string.Empty;
            try
            {
                // Only rows marked IS_CHECKED=1 are copied; unchecked files never reach the bulk
                // form.
                foreach (DataRow dr in oDtChooseFiles.Select("IS_CHECKED=1"))
                {
                    DataRow drow = oDsGrid.Tables["Documents"].NewRow();
                    int iCount = oDsGrid.Tables["Documents"].Rows.Count;
                    int iMaxCount = 0;

                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // The next serial number is the current maximum plus one, so existing
                        // SRLNO values 1 and 2 give 3 and an empty table gives 1. If every SRLNO
                        // is null, MAX yields an empty string and Convert.ToInt32 throws.
                        iMaxCount = Convert.ToInt32(oDsGrid.Tables["Documents"].Compute(" MAX(SRLNO) ", "").ToString());
                    }

                    if (iMaxCount == 0)
                    {
                        drow["SRLNO"] = 1;

                    }
                    else
                    {
                        drow["SRLNO"] = iMaxCount + 1;
                    }
                    sFilePath = dr["FILE_PATH"].ToString();
                    drow["COMMENTS"] = System.DBNull.Value;
                    drow["FILE_PATH"] = sFilePath;
                    // For C:\a\Plan.dwg, FILE_NAME becomes Plan.dwg and DOCUMENT_DESC below
                    // becomes Plan.
                    System.IO.FileInfo oFileinfo = new System.IO.FileInfo(sFilePath);
                    drow["FILE_NAME"] = oFileinfo.Name;
                    drow["DOCUMENT_GENEALOGY"] = System.DBNull.Value;
                    drow["DOCUMENT_GENEALOGYID"] = 0;
                    drow["DOCUMENT_ID"] = 0;
                    drow["DOCUMENT_NO"] = System.DBNull.Value;
                    drow["DOCUMENT_DESC"] = Path.GetFileNameWithoutExtension(sFilePath);
                    drow["CLIENT_DOC_NO"] = System.DBNull.Value;
                    drow["VENDOR_DOC_NO"] = System.DBNull.Value;
                    drow["APR_REQ_CODE"] = System.DBNull.Value;
                    // The revision defaults come from DefaultRevisionSeries, which AddToWrench
                    // runs before the form opens.
                    drow["REV_NO"] = sDefaultRevNo;
                    drow["REV_NO_ID"] = iDefaultInTRevNo;
                    drow["REV_ID"] = iDefaultRevID;
                    drow["LCS_STATUS"] = System.DBNull.Value;
                    drow["USER_REV_NO"] = System.DBNull.Value;
                    drow["USER_REV_NO_ID"] = 0;
                    drow["USER_INT_REV_ID"] = 0;
                    drow["SHEET_NO"] = 1;
                    drow["NO_OF_SHEETS"] = 1;
                    drow["END_OF_LIFE"] = System.DBNull.Value;
                    drow["PROJECT_NO"] = System.DBNull.Value;
                    drow["PROJECT_DESC"] = System.DBNull.Value;
                    drow["PROJECT_ID"] = 0;
                    drow["WF_TEAM_NAME"] = System.DBNull.Value;
                    drow["WF_TEAM_ID"] = 0;
                    drow["ADD_AS_RELEASED"] = 0;
                    drow["IS_IMPORTED"] = 0;

                    // Marks the row as carrying a physical file, unlike the surrounding columns,
                    // which hold zeros and nulls.
                    drow["IS_ADD_PHY_DOC"] = 1;

                    drow["TASK_ID"] = 0;
                    drow["IS_TASKDOCUMENT"] = 0;
                    drow["DOCUMENT_ADDED"] = 0;
                    drow["DOCUMENT_ROUTED"] = 0;
                    drow["ROUTE_REQUIERED"] = 0;
                    drow["WEIGHTAGE"] = 1;
                    drow["IS_INSIDE_TASK"] = 0;
                    drow["IS_LINKED"] = 0;
                    drow["CORRESPONDENCE_TYPE"] = System.DBNull.Value;
                    drow["EXPECTED_REV_DATE"] = System.DBNull.Value;
                    drow["REPLY_REQUIRED"] = 0;
                    drow["TOBEREPLY_BY"] = System.DBNull.Value;
                    drow["LETTER_DATE"] = System.DBNull.Value;
                    drow["IS_TASK_RESERVED"] = 0;
                    drow["RECEIPT_DATE"] = System.DBNull.Value;
                    drow["CORR_ISSUE_DATE"] = System.DBNull.Value;
                    drow["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                    drow["TO_BE_REPLIED_BY"] = System.DBNull.Value;
                    drow["TO_BE_REPLIED_BY_USERNAME"] = System.DBNull.Value;
                    drow["CORRESPONDENCE_REF_NO"] = System.DBNull.Value;
                    drow["GENO_TYPE"] = 0;

                    drow["MAIL_FROM"] = System.DBNull.Value;
                    drow["MAIL_TO"] = System.DBNull.Value;
                    drow["MAIL_CC"] = System.DBNull.Value;
                    drow["MAIL_REVD_DATE"] = System.DBNull.Value;
                    drow["MAIL_SUBJECT"] = System.DBNull.Value;
                    drow["MAIL_BODY"] = System.DBNull.Value;
                    drow["HAS_ATTACHMENT"] = 0;
                    drow["REPLY_STATUS"] = 0;
                    drow["REPLAY_RECEIPT_DATE"] = System.DBNull.Value;
                    drow["REPLY_EXPECTED_FROM_USER_NAME"] = System.DBNull.Value;
                    drow["TOBEREPLY_BY_USER_NAME"] = System.DBNull.Value;
                    drow["DOCUMENT_TYPE"] = System.DBNull.Value;
                    drow["IS_FROM_PROJECT"] = 0;
                    drow["IS_LCS"] = 0;
                    drow["PRO_INI"] = 0;
                    drow["IS_CUST_FAIL"] = 0;
                    drow["IS_GENO_CHECK"] = 0;
                    drow["DOC_NO_RESERVED"] = 0;
                    drow["CLIENT_DOC_RESERVED"] = 0;
                    drow["VENDOR_DOC_RESERVED"] = 0;
                    drow["APR_REQ_CODE_RESERVED"] = System.DBNull.Value;

                    // Every column named above must exist in the Documents table, or the
                    // assignment throws. The catch then stops the loop, and rows already added
                    // stay in place.
                    oDsGrid.Tables["Documents"].Rows.Add(drow);
                    drow = null;
                }
            }
            catch (Exception ex)
            {
                Writelog("FillFiles() :" + ex.Message);
            }
        }

        private int DefaultRevisionSeries()
        {
            string[] sSqlQuery = new string[1];
            string sErr = "";
            int iReturn = -1;
            DataSet oDsGrid = new DataSet();
            try
            {
                // Reads the detail rows of the revision series whose id is stored in CONFIG_DOC,
                // with a missing id treated as 0, joined to their header.
                sSqlQuery[0] = "*, SELECT REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID";
                iReturn = oTools.GetData(oTools.Native, sSqlQuery, ref oDsGrid, ref sErr);
                if (iReturn == 1)
                {
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used, and each default is overwritten only when
                        // its column is non-empty; otherwise the earlier value is kept.
                        if (oDsGrid.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                        {
                            iDefaultInTRevNo = Convert.ToInt32(oDsGrid.Tables[0].Rows[0]["INTERNAL_REV_NO"]);
                        }
                        if (oDsGrid.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                        {
                            iDefaultRevID = Convert.ToInt32(oDsGrid.Tables[0].Rows[0]["REV_SERIES_ID"]);
                        }
                        if (oDsGrid.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                        {
                            sDefaultRevNo = oDsGrid.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        }
                        // Returns 1 only when GetData returned exactly 1 and at least one row came
                        // back; every other outcome returns -1.
                        return 1;
                    }
                    else
                        return -1;
                }
                else
                    return -1;
            }
            catch (Exception e)
            {
                try
                {
                    Writelog("DefaultRevisionSeries() :" + e.Message);
                }
                catch { }
                return -1;
            }
            finally
            {
                sSqlQuery = null;
                oDsGrid = null;
            }
        }

        #endregion

    }
}
