/*
 * Acts as the add-in's implementation of IShowObjects: a facade that other modules call to open
 * dialogs and windows (transmittal, submittal, document, task, BOM, part, change request,
 * correspondence and workflow screens) and to forward document, workflow, BOM and login operations
 * to the tool classes of those modules. Every form and tool is built with the shared Tools context
 * held in oTools, which the constructor receives and the members reuse. Most calls show a modal
 * dialog and copy results back through ref parameters; the transmittal and submittal screens are
 * instead reused as non-modal children of oFrmMDIParent, so that field should be set before those
 * calls. Tool fields such as oDocTools are created on demand and usually set back to null in
 * finally, so one call's instance is normally not kept for the next. Results mostly follow 1 for
 * success, 0 for cancel or soft failure and -1 for error, with message text returned through a ref
 * string and errors logged through oTools.ErrorLog.
 */
#region System Namespaces
using System;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
#endregion System Namespaces
#region User NameSpaces
using Shared;
using Utilities;
using Search;
using Document;
using Transmittal;
using WorkBreakdown;
using PartMaster;
using Workflow;
using MOM;
using FileManager;
using Nucleus_GateWay;
using WBizLogics;
using ChangeManagement;
using LevelManager;
using WSecurity;
using Mail;
using BOM;
using Factory_Order;
using Reports.CustomReports;
using System.Linq;
using Timesheet;
using Correspondence;
using WorkOrder;
using Dash_Board;
using DocumentTools = Document.DocumentTools;
#endregion User Namespaces
namespace WrenchoutLookAddIn
{
    class cInterfaceImpl : IShowObjects
    {
        /// <summary>
        /// Window fields that outlive a call. oTransmittal and oSubmittal are reused by the
        /// transmittal and submittal methods while the window is still alive; the other form fields
        /// simply hold the last form a method built, and oDocDetails is also reused by one
        /// ShowDocumentDetails overload when a previous call left a form in it.
        /// </summary>
        frmTransmittal oTransmittal;
        frmSubmittalTransmital oSubmittal;
        frmDocDetails oDocDetails;
        WorkBreakdown.frmTaskDetails oTaskDetails;
        frmBOMPropertyValues oBOMDetails;
        frmPartDetails oPartDetails;
        frmDCR oCRDetails;
        frmDCN oCNDetails;
        frmMOMPointsAdd oActDetails;
        frmBOMDisplay oBOMSearch;
        frmSearchFO oFOSearch;
        /// <summary>
        /// Tool fields created on demand by the methods that need them. Most of those methods set
        /// the field back to null in finally, so each call normally starts from a fresh instance;
        /// the few that do not clear it leave the instance for the next caller. oDocTools is the
        /// Document namespace's DocumentTools through the alias at the top, while oUtiTools is the
        /// Utilities one.
        /// </summary>
        DocumentTools oDocTools;
        Utilities.DocumentTools oUtiTools;
        FileManager.FileManager oFileMgr;
        WBSTools oWBSTools;
        cWorkFlow oWorkflow;
        Utilities.MailTools oUtiMailTools;

        /// <summary>
        /// Shared application context handed to every form and tool this class creates; it is
        /// assigned once by the constructor and never replaced afterwards.
        /// </summary>
        Tools oTools = null;
        /// <summary>
        /// Parent window for the non-modal transmittal and submittal forms. While it is null,
        /// assigning it to MdiParent leaves those forms without an MDI parent, so they open as
        /// ordinary top-level windows.
        /// </summary>
        public Form oFrmMDIParent = null;

        #region Constructor

        /// <summary>
        /// Keeps the caller's Tools object. The ref modifier only passes the argument by reference;
        /// the field stores the object itself, so if the caller later points its own variable at
        /// another Tools object this instance keeps the first one.
        /// </summary>
        public cInterfaceImpl(ref Tools roTools)
        {
            this.oTools = roTools;
        }

        #endregion

        #region IShowObjects Members_Unused functions
        /// <summary>
        /// Shows the error rows of oDsError in a question-style message dialog, with sErrMsg as the
        /// text and sError as the source label, and returns the user's answer as a number: 1 unless
        /// the user clicked No, and -1 when No was clicked or when building or showing the dialog
        /// threw, in which case the error is also shown and logged.
        /// </summary>
        public int ShowDetailErrorGrid(DataSet oDsError, string sError, string sErrMsg)
        {
            int iYesno = -1;
            try
            {
                frmMessageDetails fMsgDtls = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                fMsgDtls.sShowMessage = sErrMsg;
                fMsgDtls.UIFrom = sError;
                fMsgDtls.oDsValues = oDsError;
                fMsgDtls.BringToFront();
                fMsgDtls.ShowDialog();
                // bNoclick is read after the modal dialog has closed; true maps to -1, and every
                // other way of leaving the dialog maps to 1.
                if (fMsgDtls.bNoclick)
                    iYesno = -1;
                else
                    iYesno = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowDetailErrorGrid", "WrenchoutLookAddIn");
                    return iYesno;
                }
                catch
                {
                }
            }
            return iYesno;
        }

        /// <summary>
        /// Runs the common workflow-team search for a single team with the caller's origin flag;
        /// the chosen team comes back only through oDsSearch. The search's own return code and
        /// error text stay local, so a caller cannot tell a failed search from an empty one except
        /// by the contents of oDsSearch.
        /// </summary>
        public void ShowWFteam(int ICalledFrom, ref DataSet oDsSearch)
        {
            int iReturn;
            string sErr = string.Empty;
            try
            {
                CommonSearch oCommonSearch = new CommonSearch(ref oTools);
                oCommonSearch.ICalledFrom = ICalledFrom;
                iReturn = oCommonSearch.Get_WFTeam(ref oDsSearch, ref sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same search as ShowWFteam but in multi-select mode, with sWFT_IDs handed to the search
        /// through WFT_IDs. The team name output and the error text are kept local, and only
        /// oDsSearch reaches the caller.
        /// </summary>
        public void ShowWFteamMultiple(int ICalledFrom, ref DataSet oDsSearch, string sWFT_IDs)
        {
            int iReturn;
            string sErr = string.Empty;
            bool bShowNoWf = false;
            string sTeamName = string.Empty;
            try
            {
                CommonSearch oCommonSearch = new CommonSearch(ref oTools);
                oCommonSearch.ICalledFrom = ICalledFrom;
                oCommonSearch.ForMultySearch = true;
                oCommonSearch.WFT_IDs = sWFT_IDs;
                // This overload of Get_WFTeam takes the extra team-name output and the bShowNoWf
                // flag, here always false.
                iReturn = oCommonSearch.Get_WFTeam(ref oDsSearch, ref sTeamName, bShowNoWf, ref sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows oDsError in a modal help grid captioned with sError. Failures are displayed and
        /// logged here; nothing is returned to the caller.
        /// </summary>
        public void ShowErrorGrid(DataSet oDsError, string sError)
        {
            try
            {
                frmHelpGrid oErrGrd = new frmHelpGrid(sError, oDsError);
                oErrGrd.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }




        /// <summary>
        /// Opens a new correspondence dialog bound to an existing document id and waits for it to
        /// close; any exception is swallowed without a message.
        /// </summary>
        public void ShowCorrespondence(int iDoc_ID)
        {
            frmNewCorrespondence oNewCorrespondence = null;
            try
            {
                oNewCorrespondence = new Correspondence.frmNewCorrespondence(ref this.oTools);
                oNewCorrespondence.DocumentID = iDoc_ID;
                oNewCorrespondence.ShowDialog();
            }
            catch 
            { 
            }
        }
        
        /// <summary>
        /// Opens a new correspondence dialog seeded with reference rows and a genealogy key, then
        /// reads back the id of the document the dialog ended with. If construction or the dialog
        /// throws, iDoc_ID keeps the value it came in with.
        /// </summary>
        public void ShowCorrespondence(DataSet oDsRef, int iGeno_Key, ref int iDoc_ID)
        {
            frmNewCorrespondence oNewCorrespondence = null;
            try
            {
                oNewCorrespondence = new Correspondence.frmNewCorrespondence(ref this.oTools);
                oNewCorrespondence.ODsRef = oDsRef;
                oNewCorrespondence.DocGenKey = iGeno_Key;
                oNewCorrespondence.ShowDialog();
                // Read only after ShowDialog returns, so it reflects whatever the dialog saved
                // before closing.
                iDoc_ID = oNewCorrespondence.DocumentID;
            }
            catch 
            { 
            }
        }
        #endregion IShowObjects Members_Unused functions




        /// <summary>
        /// Opens or reuses the non-modal transmittal window and loads transmittal iTransID into it.
        /// A window is reused when UIOperations still returns one for "Document Transmittal" or
        /// when oTransmittal is alive from an earlier call; a new one is built and registered when
        /// neither exists or the kept one has been disposed. Errors are shown and logged.
        /// </summary>
        public void ShowTransmittal(int iTransID)
        {
            try
            {
                Form oExistsTransForm = null;
                UIOperations oExisTransmittalForm = new UIOperations();
                // A form found through UIOperations replaces whatever oTransmittal held, so a
                // transmittal window opened elsewhere is reused instead of a second one being
                // created.
                oExistsTransForm = oExisTransmittalForm.GetExistingFormObject("Document Transmittal");
                if (oExistsTransForm != null)
                    oTransmittal = (frmTransmittal)oExistsTransForm;
                oExisTransmittalForm = null;

                bool bformLoad = true;
                Cursor.Current = Cursors.WaitCursor;
                // New forms are handed to UIOperations.Load with their own Text, which is how a
                // later lookup can find them again.
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    UIOperations.Load(oTransmittal.Text, oTransmittal, ref bformLoad);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    UIOperations.Load(oTransmittal.Text, oTransmittal, ref bformLoad);
                }
                // State, parent and TopMost are applied on every call, so a reused window that was
                // minimised is restored and kept above other windows.
                oTransmittal.WindowState = FormWindowState.Normal;
                oTransmittal.MdiParent = this.oFrmMDIParent;
                oTransmittal.TopMost = true;
                oTransmittal.Show();
                // Runs after Show on both new and reused windows, so the same window is pointed at
                // iTransID each time.
                oTransmittal.ShowTransmittal(iTransID);
                oTransmittal.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }

        //Transmittal from Submittal [Document Review/Review+Approval/Approval]
        public void ShowDocSubmittal(int iSubmittalID, int iCalledFor = -1)
        {
            // Opens or reuses the non-modal submittal window for iSubmittalID under the lookup
            // title "Document Submittal", with the same reuse rule as ShowTransmittal. iCalledFor
            // reaches the form only when a new one is constructed; a reused window keeps the value
            // it was built with, while iSubmittalID is assigned on every call.
            try
            {
                bool bformLoad = true;
                Cursor.Current = Cursors.WaitCursor;
                Form oExistsSubmitalForm = null;
                UIOperations oExisSubmitalForm = new UIOperations();
                oExistsSubmitalForm = oExisSubmitalForm.GetExistingFormObject("Document Submittal");
                if (oExistsSubmitalForm != null)
                    oSubmittal = (frmSubmittalTransmital)oExistsSubmitalForm;
                oExisSubmitalForm = null;

                if (oSubmittal == null)
                {
                    oSubmittal = new frmSubmittalTransmital(ref oTools, iCalledFor);
                    UIOperations.Load(oSubmittal.Text, oSubmittal, ref bformLoad);
                }
                else if (oSubmittal.IsDisposed)
                {
                    oSubmittal = new frmSubmittalTransmital(ref oTools, iCalledFor);
                    UIOperations.Load(oSubmittal.Text, oSubmittal, ref bformLoad);
                }
                oSubmittal.WindowState = FormWindowState.Normal;
                oSubmittal.MdiParent = this.oFrmMDIParent;
                oSubmittal.TopMost = true;
                // The id is assigned before Show, so a newly built form already has it when its
                // first Show runs.
                oSubmittal.iSubmittalID = iSubmittalID;
                oSubmittal.Show();
                oSubmittal.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowSubmittal", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the mail-transmittal dialog for one document and order id and waits for it; any
        /// exception is swallowed without a message.
        /// </summary>
        public void CallMailTransmittalUI(int iDocID, string sOrderid)
        {
            frmMailTransmittalUI frmMailTransmittal;
            try
            {
                frmMailTransmittal = new frmMailTransmittalUI(ref oTools, iDocID, sOrderid);
                frmMailTransmittal.ShowDialog();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Variant of ShowTransmittal that can also start a new transmittal from an existing one.
        /// The window reuse rule is the same; with blCreateCopy true the form copies details from
        /// iTransID through FillCreateFromDetails, otherwise it opens iTransID itself.
        /// </summary>
        public void ShowTransmittal(int iTransID, bool blCreateCopy)
        {
            try
            {
                Form oExistsTransForm = null;
                UIOperations oExisTransmittalForm = new UIOperations();
                oExistsTransForm = oExisTransmittalForm.GetExistingFormObject("Document Transmittal");
                if (oExistsTransForm != null)
                    oTransmittal = (frmTransmittal)oExistsTransForm;
                oExisTransmittalForm = null;

                bool bformLoad = true;
                Cursor.Current = Cursors.WaitCursor;
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    UIOperations.Load(oTransmittal.Text, oTransmittal, ref bformLoad);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                    UIOperations.Load(oTransmittal.Text, oTransmittal, ref bformLoad);
                }
                oTransmittal.WindowState = FormWindowState.Normal;
                oTransmittal.MdiParent = this.oFrmMDIParent;
                oTransmittal.TopMost = true;
                // IsCreateFrom and iCalledDirectly are set before Show, so on a new window they
                // are already in place when the form first appears.
                oTransmittal.IsCreateFrom = blCreateCopy;
                oTransmittal.iCalledDirectly = 1;
                oTransmittal.Show();
                // Copy mode and open mode are exclusive: only one of the two loaders runs.
                if (blCreateCopy)
                {
                    oTransmittal.FillCreateFromDetails(iTransID);
                }
                else
                    oTransmittal.ShowTransmittal(iTransID);

                oTransmittal.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens a fresh modal transmittal built from workspace data. Any window UIOperations
        /// returns for "Document Transmittal" is disposed first, so its state is never reused.
        /// After the dialog closes, bRfrshWSByTransRelease is only ever raised to true here, never
        /// cleared, so the caller has to initialise it. Errors are logged but not shown.
        /// </summary>
        public void ShowTransmittalFrmWS(bool bIsFrmWS, string sOrderId, string sOrderNo, DataSet oDsWSDocDetails, int iTransCategory, string sTransType, string sTransTypeId, ref bool bRfrshWSByTransRelease, int iMode, Shared.Enumerators.Transmittal.UICalledFrom eCallFrom)
        {
            try
            {
                Form oExistsTransForm = null;
                UIOperations oExisTransmittalForm = new UIOperations();
                oExistsTransForm = oExisTransmittalForm.GetExistingFormObject("Document Transmittal");

                if (oExistsTransForm != null)
                    oTransmittal = (frmTransmittal)oExistsTransForm;
                oExisTransmittalForm = null;

                // Disposing the registered window and dropping the field makes the branch below
                // build a new form whenever such a window existed.
                if (oExistsTransForm != null)
                {
                    oExisTransmittalForm = new UIOperations();
                    oExisTransmittalForm.DisposeExistingTransForm("Document Transmittal");
                    oExisTransmittalForm = null;
                    oTransmittal = null;
                }
                Cursor.Current = Cursors.WaitCursor;
                if (oTransmittal == null)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                }
                else if (oTransmittal.IsDisposed)
                {
                    oTransmittal = new frmTransmittal(ref oTools);
                }
                else if (oTransmittal != null)
                {
                    oTransmittal.BRfrshWSByTransRelease = false;
                }
                // All workspace inputs, the mode and the calling origin are assigned before the
                // modal ShowDialog call below.
                oTransmittal.BIsFrmWS = true;
                oTransmittal.SOrderIdFrmWs = sOrderId;
                oTransmittal.SOrderNoFrmWS = sOrderNo;
                oTransmittal.ODsWSDocDetails = oDsWSDocDetails;
                oTransmittal.ITransCategoryFrmWS = iTransCategory;
                oTransmittal.STransTypeFrmWS = sTransType;
                oTransmittal.STransTypeIdFrmWS = sTransTypeId;
                oTransmittal.TransmittalMode = iMode;
                oTransmittal.ThisCallFrom = eCallFrom;
                oTransmittal.ShowDialog();
                // The form's flag is copied out after the dialog has closed and before the form is
                // closed.
                if(oTransmittal.BRfrshWSByTransRelease)
                {
                    bRfrshWSByTransRelease = true;
                }
                oTransmittal.Close();
            }
            catch (Exception ex)
            {       
                try
                {
                    //Log Error in log file
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittalFrmWS", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows the document details dialog for iDocId modally, with workflow details requested
        /// and -1 passed as the receipt flag. The form is kept in oDocDetails, where the
        /// seven-argument ShowDocumentDetails overload can pick it up later.
        /// </summary>
        public void ShowDocumentDetails(int iDocId)
        {
            try
            {
                UIOperations oUiOperations = new UIOperations();
                Cursor.Current = Cursors.WaitCursor;
                int iCalledForRcpt = -1;
                oDocDetails = new frmDocDetails(ref oTools, iDocId, iCalledForRcpt);
                oDocDetails.CallForWfDetals = true;
                // The cursor goes back to default before ShowDialog, so the wait cursor does not
                // stay over the modal dialog.
                Cursor.Current = Cursors.Default;
                oDocDetails.ShowDialog();
                oDocDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oDocDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowDocumentDetails", "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Thin wrapper over the Document DocumentTools.Add with a fresh tool instance; it returns
        /// the tool's code, and any exception gives -1 with rsErr left as the tool set it.
        /// </summary>
        public int Add(int viOrderID, ref int riDocID, ref int riWorkflowStarted, bool IsCorrespondence, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int Mail_ID, int iParentDoc_id, string sDocNo, ref string rsErr, StringCollection scFileList = null)
        {
            int itRet = -1;
            DocumentTools oDocumentTool = new DocumentTools(ref oTools);
            try
            {

                itRet = oDocumentTool.Add(viOrderID, ref riDocID, ref riWorkflowStarted, IsCorrespondence, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref Mail_ID, iParentDoc_id, sDocNo, ref rsErr);
            }
            catch { }
            return itRet;
        }
        public int CreateAtomDownloadLink(string sFileIds, string sError, int iObject_Type, string sObjectIds, DataSet oDsObjectDetails)
        {
            int iRet = -1;
            try
            {
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sError = ex.Message;
            }
            return iRet;

        }
        /// <summary>
        /// Adds a document under a WBS task. The four predefined revision values are packed into
        /// one DocumentTaskRevsionData before the call; any exception gives -1.
        /// </summary>
        public int Add_InWBS(int iTaskID, int iTaskRevNo, int viOrderID, ref int riDocID, int iPredefined_RevisionNo, int iPredefined_MajorNumber, int iPredefined_MinorNumber, string sPredefined_UserRevisionNumber, bool IsCorrespondence, int iPreventWF, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, int iParentDoc_id, string sDocNo, ref string rsErr)
        {
            int iRea = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);

            try
            {
                iRea = oDocTools.Add_InWBS(iTaskID, iTaskRevNo, viOrderID, ref riDocID, new DocumentTools.DocumentTaskRevsionData
                    (iPredefined_RevisionNo, iPredefined_MajorNumber, iPredefined_MinorNumber, sPredefined_UserRevisionNumber),
                    IsCorrespondence, iPreventWF, ref oDsCorDet, iGroupCorMailId, iParentCorMailId, ref sGroupCaption, iMailDirection, iGenoKey, ref MailID, iParentDoc_id, sDocNo, ref rsErr);
            }
            catch
            {
            }
            return iRea;
        }

        /// <summary>
        /// Thin wrapper: builds a new DocumentTools, forwards every argument, and returns -1 if the
        /// call throws, leaving the ref outputs as the tool last set them.
        /// </summary>
        public int AddCorrespondenceLevel(int iOrderid, ref int IDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int imailDirection, int iGeno_key, ref int MailID, int iParentId, string sDocNo, ref string rsErr)
        {
            int iRea = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRea = oDocTools.AddCorrespondenceLevel(iOrderid, ref IDocID, iParentMailId, iGroupMailId, sGroupCaption, imailDirection, iGeno_key, ref MailID, iParentId, sDocNo, ref rsErr);
            }
            catch
            {
            }
            return iRea;
        }

        /// <summary>
        /// Thin wrapper; the optional oDsCorrId is passed on unchanged, so null reaches the tool
        /// when the caller omits it.
        /// </summary>
        public int AddExisitingCorrespondenceReply(string sDoc_ID, ref string sErr, DataSet oDsCorrId = null)
        {
            int iRet = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRet = oDocTools.AddExisitingCorrespondenceReply(sDoc_ID, ref sErr, oDsCorrId);
            }
            catch
            {
            }
            return iRet;
        }
        /// <summary>
        /// Opens the tool's document search and returns its code; the selection comes back in roDs,
        /// and an exception gives -1.
        /// </summary>
        public int Get_Documents(ref DataSet roDs, ref string rsErr, bool bAllowMultiSelection)
        {
            int iRet = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRet = oDocTools.Get_Documents(ref roDs, ref rsErr, bAllowMultiSelection);
            }
            catch
            {
            }
            return iRet;
        }

        /// <summary>
        /// Thin wrapper over AddExisitingCorrespondenceReply for an existing reply; oDsReply is
        /// updated by the tool through its ref argument.
        /// </summary>
        public int AddExisitingCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId
            , int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, ref DataSet oDsReply, ref string sErr)
        {
            int iRet = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRet = oDocTools.AddExisitingCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, ref oDsReply, ref sErr);
            }
            catch
            {
            }
            return iRet;
        }

        /// <summary>
        /// Thin wrapper over AddCorrespondenceReply that also forwards the object's revision
        /// number; an exception gives -1.
        /// </summary>
        public int AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObject_type, int iObject_ID, int iObjRevNo, ref string rsErr)
        {
            int iRet = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRet = oDocTools.AddCorrespondenceReply(iDoc_ID, iMail_ID, iParentMailId, iGroupMailId, sGroupCaption, iObject_type, iObject_ID, iObjRevNo, ref rsErr);
            }
            catch 
            {
            }
            return iRet;
        }

        /// <summary>
        /// Shows the MOM form for iMOM_ID built from the roTools argument rather than the field,
        /// with CalledFromDocUsageInfo set. Returns 1 once the dialog closes, or -1 with the
        /// exception text in rsError.
        /// </summary>
        public int ShowMOM(int iMOM_ID, ref Tools roTools, ref string rsError)
        {
            try
            {
                frmMOM frmmMOM = new frmMOM(ref roTools, iMOM_ID);
                frmmMOM.CalledFromDocUsageInfo = true;
                frmmMOM.ShowDialog();
                return 1;
            }
            catch (Exception ex)
            {
                rsError = ex.Message;
                return -1;
            }
        }
        
        /// <summary>
        /// Opens task details modally with the workspace and send flags set and workflow details
        /// requested. iOperationMode selects validator mode only when it equals
        /// OperationMode.eValidator cast to int; every other value, including unknown ones, opens
        /// in approval mode.
        /// </summary>
        public void ShowTaskDetails(int iTaskId, int iOperationMode)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                UIOperations oUiOperations = new UIOperations();
                oTaskDetails = new WorkBreakdown.frmTaskDetails(ref oTools);
                oTaskDetails.iTask_ID = iTaskId;
                oTaskDetails.iCalledFromWS = 1; //flag for WS to get document info
                oTaskDetails.iCalledSend = 1;
                oTaskDetails.bCalledFromTask = true;
                oTaskDetails.CallForWfDetals = true;
                if (iOperationMode == (int)WorkBreakdown.frmTaskDetails.OperationMode.eValidator)
                    oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.eValidator;
                else
                    oTaskDetails.eOperationMode = WorkBreakdown.frmTaskDetails.OperationMode.eApproval;
                Cursor.Current = Cursors.Default;
                oTaskDetails.ShowDialog();
                oTaskDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oTaskDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTaskDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the BOM property form for one BOM after two access checks: read access on the BOM,
        /// then MODIFY access on the part the BOM belongs to. Each refusal or lookup failure shows
        /// a message and stops before any form opens; exceptions are shown and logged.
        /// </summary>
        public void ShowBOMDetails(int iBOMId, string sObjNo)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                UIOperations oUiOperations = new UIOperations();
                int ipartGenoKey = 0;
                int iBOMGenoKey = 1;
                int iBOMCategory = 0;
                string ErrorMsg = string.Empty;
                string sTmpErrorMsg = string.Empty;
                int iTmpPartID = 0;
                // ShowExistingForm returning less than 1 means no window titled "BOM-" plus sObjNo
                // was handled; otherwise the method does nothing further. The new form gets the
                // same title below, which is what a second call matches.
                if (oUiOperations.ShowExistingForm("BOM-" + sObjNo) < 1)
                {
                    CBom oBOM = new CBom();
                    sTmpErrorMsg = string.Empty;
                    // Fills iBOMCategory and iBOMGenoKey; when the lookup fails, the initial
                    // values 0 and 1 stay, giving an EBOM form with genealogy key 1.
                    oBOM.GetBOMCategoryGenoKey(iBOMId, ref iBOMCategory, ref iBOMGenoKey, ref sTmpErrorMsg);
                    CSecurity oSecurity = new CSecurity(ref oTools);
                    // Without read access the user sees message M_4813 and no form is built.
                    if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iBOMId, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sTmpErrorMsg))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4813"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The BOM must resolve to a part genealogy key; if it does not, message M_6064
                    // is shown and the method stops.
                    if (oBOM.GetPartGenokeyByBOM(iBOMId, ref ipartGenoKey, ref ErrorMsg, ref sTmpErrorMsg) == (CEnum.ReturnCodes)1)
                    {
                        // MODIFY rights on the part are checked only when its id is also found; if
                        // GetPartDetailsByBOM fails, the form still opens.
                        if (oBOM.GetPartDetailsByBOM(iBOMId, ref ipartGenoKey, ref iTmpPartID, ref ErrorMsg, ref sTmpErrorMsg) == (CEnum.ReturnCodes)1)
                        {
                            if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, iTmpPartID, oTools.LoginName, CSecurity.SecurityAccess.MODIFY, ref sTmpErrorMsg))
                            {
                                // ErrorMsg, filled by the BOM lookups above, is appended to
                                // message M_4816 followed by "). ".
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4816") + ErrorMsg + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oBOMDetails = new frmBOMPropertyValues(ref oTools, CEnum.Action.DETAILS);
                    // Category 0 maps to EBOM; any other value, including an unexpected one, maps
                    // to MBOM.
                    if (iBOMCategory == 0)
                        oBOMDetails.BOMCategory = CEnum.BOMCategory.EBOM;
                    else
                        oBOMDetails.BOMCategory = CEnum.BOMCategory.MBOM;


                    Cursor.Current = Cursors.Default;
                    oBOMDetails.GenoKey = iBOMGenoKey;
                    oBOMDetails.BOM_ID = iBOMId;
                    // WS_CalledFromWorkspace and the "BOM-" title are set before ShowDialog; the
                    // title is the key ShowExistingForm searches for.
                    oBOMDetails.WS_CalledFromWorkspace = 1;
                    oBOMDetails.Text = "BOM-" + sObjNo;
                    oBOMDetails.ShowDialog();
                    oBOMDetails.Close();
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                    oBOMDetails.BringToFront();
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Lets the user pick a BOM and returns the first selected row's BOM_ID and PART_NO. iBOMId
        /// is reset to 0 first, so a cancel, an empty result or an unparsable id leaves 0; sPPartNo
        /// is only written when the result has a PART_NO column.
        /// </summary>
        public void ShowBOMSearch(ref int iBOMId, ref string sPPartNo)
        {
            try
            {
                iBOMId = 0;
                DataSet oDs = new DataSet();
                Cursor.Current = Cursors.WaitCursor;
                oBOMSearch = new frmBOMDisplay(ref oTools);
                Cursor.Current = Cursors.Default;
                oBOMSearch.ShowDialog();
                oDs = oBOMSearch.coDs;
                // Only the first row counts, even when the search returns several.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Columns.Contains("BOM_ID"))
                        int.TryParse(oDs.Tables[0].Rows[0]["BOM_ID"].ToString(), out iBOMId);
                    if (oDs.Tables[0].Columns.Contains("PART_NO"))
                        sPPartNo = oDs.Tables[0].Rows[0]["PART_NO"].ToString();
                }
                else
                {
                    // With no selection the form is closed and the method returns, leaving
                    // sPPartNo as the caller passed it.
                    oBOMSearch.Close();
                    return;
                }
                oBOMSearch.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oBOMSearch.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMSearch", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the part details dialog for iPartId with CalledFrom 1 and LockEdit 1 set before
        /// the modal dialog opens; errors are shown and logged.
        /// </summary>
        public void ShowPartDetails(int iPartId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oPartDetails = new frmPartDetails(iPartId, ref oTools);
                oPartDetails.CalledFrom = 1;
                oPartDetails.LockEdit = 1;
                Cursor.Current = Cursors.Default;
                oPartDetails.ShowDialog();
                oPartDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oPartDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowPartDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the change request form for iCRId modally with LockEdit 1; errors are shown and
        /// logged.
        /// </summary>
        public void ShowCRDetails(int iCRId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oCRDetails = new frmDCR(ref oTools, iCRId);
                oCRDetails.LockEdit = 1;
                Cursor.Current = Cursors.Default;
                oCRDetails.ShowDialog();
                oCRDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCRDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowCRDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the change notice form for iCNId modally with LockEdit 1; unlike ShowCRDetails the
        /// wait cursor is not set before construction.
        /// </summary>
        public void ShowCNDetails(int iCNId)
        {
            try
            {
                oCNDetails = new frmDCN(ref oTools, iCNId);
                Cursor.Current = Cursors.Default;
                oCNDetails.LockEdit = 1;
                oCNDetails.ShowDialog();
                oCNDetails.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCNDetails.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowCNDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        public void CreateProcessStructureFromPartSearch(int iPartID, string sProcessExists, string sPartNo, string sPartDesc, string sUOM)
        {
            try
            {
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ProcessStructure Details", "ProcessStructure");
                }
                catch
                {
                }
            }
        }
        public void ViewProcessStructureDetails(int iPartID)
        {
            try
            {
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ProcessStructure Details", "ProcessStructure");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Mirrors ShowBOMSearch for the FO search form: iFOId is reset to 0, and FO_ID and FO_NO
        /// are read from the first result row only when the result has rows and those columns.
        /// </summary>
        public void ShowFOSearch(ref int iFOId, ref string sFONo)
        {
            try
            {
                iFOId = 0;
                DataSet oDs = new DataSet();
                Cursor.Current = Cursors.WaitCursor;
                oFOSearch = new frmSearchFO(ref oTools);
                Cursor.Current = Cursors.Default;
                oFOSearch.ShowDialog();
                oDs = oFOSearch.coDsSearchResults;
                // An empty or missing result closes the form and returns with iFOId 0 and sFONo
                // unchanged.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Columns.Contains("FO_ID"))
                        int.TryParse(oDs.Tables[0].Rows[0]["FO_ID"].ToString(), out iFOId);
                    if (oDs.Tables[0].Columns.Contains("FO_NO"))
                        sFONo = oDs.Tables[0].Rows[0]["FO_NO"].ToString();
                }
                else
                {
                    oFOSearch.Close();
                    return;
                }
                oFOSearch.Close();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oFOSearch.BringToFront();
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMSearch", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the MOM point form for one action item of meeting iMOMID with CallForEdit 3, in
        /// normal window state and without minimise or maximise buttons.
        /// </summary>
        public void ShowActionItemDetails(int iMOMID, int iActItemId)
        {

            try
            {
                oActDetails = new frmMOMPointsAdd(ref oTools, iMOMID, iActItemId, "");
                oActDetails.WindowState = FormWindowState.Normal;
                oActDetails.CallForEdit = 3;
                oActDetails.MinimizeBox = false;
                oActDetails.MaximizeBox = false;
                oActDetails.ShowDialog();
                oActDetails.BringToFront();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowMOMDetails", "Framework");
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Opens the BOM explorer for iBOMId after the same checks ShowBOMDetails uses: read access
        /// on the BOM, then MODIFY access on its part. A failed category lookup shows its own error
        /// text; otherwise, unless iBOMId and the value filled into iObject_Type are both positive,
        /// the method returns silently with no message.
        /// </summary>
        public void ViewBOM(int iBOMId)
        {

            int iLoad = -1;
            int iObject_Type = -1;
            int iBOMCategory=0;
            string sErrorMsg = string.Empty;
            string sPartNo = string.Empty;
            CEnum.BOMCategory oBOMCategory = CEnum.BOMCategory.EBOM;
            CBom oCBom = new CBom();
            BOMUtilities oBOMUI = new BOMUtilities(ref oTools);
            try
            {
                sErrorMsg = string.Empty;
                // The third output here fills iObject_Type, the slot ShowBOMDetails reads as the
                // genealogy key.
                if ((int)oCBom.GetBOMCategoryGenoKey(iBOMId, ref iBOMCategory, ref iObject_Type,
                    ref sErrorMsg) == -1)
                {
                    MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (iBOMId > 0 && iObject_Type > 0)
                {
                    CSecurity oSecurity = new CSecurity(ref oTools);
                    if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iBOMId, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sErrorMsg))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    int iTempPartID = -1;
                    sErrorMsg = string.Empty;
                    // If the part lookup fails, message M_6064 is shown and the explorer never
                    // opens.
                    if (oCBom.GetPartIDByBOM(iBOMId, ref iTempPartID, ref sPartNo, ref sErrorMsg) == (CEnum.ReturnCodes)1)
                    {
                        iLoad = -1;
                        if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, iTempPartID, oTools.LoginName, CSecurity.SecurityAccess.MODIFY, ref sErrorMsg))
                        {
                            // sPartNo, returned by GetPartIDByBOM, names the part inside message
                            // M_4816.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4816") + sPartNo + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Category 0 maps to EBOM and anything else to MBOM before the explorer is
                    // opened.
                    if (iBOMCategory == 0)
                        oBOMCategory = CEnum.BOMCategory.EBOM;
                    else
                        oBOMCategory = CEnum.BOMCategory.MBOM;
                    oBOMUI.ShowBOMExplorer(iBOMId, oBOMCategory, iObject_Type, ref sErrorMsg);
                    if (iLoad == -1)
                    {
                        return;
                    }
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", "ViewBOM", "FrameWork");
                    return;
                }
                catch
                {
                    return;
                }
            }
            finally
            {
                oCBom = null;
                oBOMUI = null;
            }
        }
        /// <summary>
        /// Opens the BOM property form like ShowBOMDetails, but stops on a -1 from
        /// GetBOMCategoryGenoKey with its message and requires a positive genealogy key; when
        /// "BOM-" plus sBOMNo is already open nothing happens.
        /// </summary>
        public void ViewBOMDetails(int iBOMId, string sBOMNo)
        {
            try
            {
                int ipartGenoKey = -1;
                int iBOMGenoKey = 1;
                int iBOMCategory = 0;
                string ErrorMsg = string.Empty;
                string sTmpErrorMsg = string.Empty;
                UIOperations oUiOperations = new UIOperations();
                Cursor.Current = Cursors.WaitCursor;

                CBom oBOM = new CBom();
                if (oUiOperations.ShowExistingForm("BOM-" + sBOMNo) < 1)
                {
                    sTmpErrorMsg = string.Empty;
                    if ((int)oBOM.GetBOMCategoryGenoKey(iBOMId, ref iBOMCategory, ref iBOMGenoKey,
                        ref sTmpErrorMsg) == -1)
                    {
                        MessageBox.Show(sTmpErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // A non-positive iBOMId or genealogy key skips everything below without any
                    // message.
                    if (iBOMId > 0 && iBOMGenoKey > 0)
                    {
                        CSecurity oSecurity = new CSecurity(ref oTools);
                        if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iBOMId, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sTmpErrorMsg))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // The second output of GetPartIDByBOM is the part id, used as such in the
                        // MODIFY check; the third, here ErrorMsg, is the slot ViewBOM treats as
                        // the part number, and it is shown inside M_4816.
                        if (oBOM.GetPartIDByBOM(iBOMId, ref ipartGenoKey, ref ErrorMsg, ref sTmpErrorMsg) == (CEnum.ReturnCodes)1)
                        {
                            if (!oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, ipartGenoKey, oTools.LoginName, CSecurity.SecurityAccess.MODIFY, ref sTmpErrorMsg))
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4816") + ErrorMsg + ").", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // This constructor takes no action argument, unlike the DETAILS form
                        // ShowBOMDetails builds.
                        oBOMDetails = new frmBOMPropertyValues(ref oTools);
                        if (iBOMCategory == 0)
                            oBOMDetails.BOMCategory = CEnum.BOMCategory.EBOM;
                        else
                            oBOMDetails.BOMCategory = CEnum.BOMCategory.MBOM;
                        Cursor.Current = Cursors.Default;
                        oBOMDetails.GenoKey = iBOMGenoKey;
                        oBOMDetails.BOM_ID = iBOMId;
                        oBOMDetails.WS_CalledFromWorkspace = 1;
                        oBOMDetails.Text = "BOM-" + sBOMNo;
                        oBOMDetails.ShowDialog();
                        oBOMDetails.Close();
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        oBOMDetails.BringToFront();
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Adds a document to a WBS task from a file path and returns 1 only when
        /// DocumentTools.Add_InWBS returns a positive code, otherwise -1. There is no catch, so
        /// exceptions reach the caller, and oDocTools is kept after the call for later methods to
        /// reuse.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, Enumerators.DocumentTaskRevsionData structDocumentTaskRevisionData, int iSelectedIndex, int iGeno, string vsDocumentNo, string vsClientDocNo, string vsVendorDocNo, string vsSheetNumber, bool IsCorrespondence, int iPreventWF, string sFilePath, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Add_InWBS(iTaskID, viOrderID, ref riDocID, structDocumentTaskRevisionData, iSelectedIndex, iGeno, vsDocumentNo, vsClientDocNo, vsVendorDocNo, vsSheetNumber, IsCorrespondence, iPreventWF, sFilePath, ref rsErr) > 0)
                {
                    iRet = 1;
                }
            }
            finally
            {
            }

            return iRet;
        }

        /// <summary>
        /// Reads the file types allowed for an object into oDsSelFileType. Any code other than
        /// SUCCESS is turned into an exception carrying rsErr, so callers always get either the
        /// success code or -1 with a message.
        /// </summary>
        public int GetRestrictedFileTypes(ref DataSet oDsSelFileType, int iObjectId, NucleusEnumerators.Document.Objects ObjectType, NucleusEnumerators.Document.ObjectSubType ObjectSubType, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.GetRestrictedFileTypes(ref oDsSelFileType, iObjectId, ObjectType, ObjectSubType, ref rsErr);
                if (iRet != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    throw new Exception(rsErr);
                return iRet;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Removes the link between a parent and child document revision and returns the tool's
        /// code; on an exception it returns -1 with rsErr as the tool left it.
        /// </summary>
        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.DelinkDocument(iParentId, iChildId, iMainIntRevNo, iChildIntRevNo, ref rsErr);
                return iRet;

            }
            catch (Exception)
            {
                return iRet;
            }
        }

        public int ShowExplorer(ref string sErr)
        {
            return 1;
        }
        /// <summary>
        /// Opens the order search modally and returns its result rows in oDs. sErr also works as an
        /// input: the exact marker "#Don't allow edit#" opens the search with editing off and is
        /// cleared before the search runs. Returns 1 once the dialog closes, even when nothing was
        /// picked; -1 with the message on error.
        /// </summary>
        public int Get_Order(ref DataSet oDs, ref string sProjectTypeID, ref string sErr, bool bFromReport)
        {
            int iRet = -1;
            try
            {
                bool bAllowEditing = true;
                if (sErr == "#Don't allow edit#")
                {
                    bAllowEditing = false;
                    sErr = "";
                }
                frmOrderSearch oCommSearch = new frmOrderSearch(ref oTools, ref sProjectTypeID, ref bFromReport, bAllowEditing);
                oCommSearch.ShowDialog();
                // Results are read before Dispose, since the form is released on the next line.
                oDs = oCommSearch.oDsSearchResult;
                oCommSearch.Dispose();
                iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "CommonSearch", "Search");
                }
                catch { }
            }
            return iRet;
        }

        public void TaskNotification(ref Tools oTools, int iGenoKey)
        {
        }

        /// <summary>
        /// Forwards the task ids to WBSTools.BypassTasks through a local instance that hides the
        /// oWBSTools field; failures are swallowed.
        /// </summary>
        public void BypassTasks(string[] TaskIdsToBypass, bool bAskConfirmation, int iCalledFor)
        {
            try
            {
                WBSTools oWBSTools = new WBSTools(ref oTools);
                oWBSTools.BypassTasks(TaskIdsToBypass, bAskConfirmation, iCalledFor);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens the external mail configuration dialog with the given mail and SMS options, built
        /// with this instance's oTools and the current LoginName; errors are swallowed.
        /// </summary>
        public void ConfigureMail(ref Tools roTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings = 0, int iPrefix = 1)
        {
            try
            {
                frmExternalMailConfigure frmMail = new frmExternalMailConfigure(ref oTools, iAllowInternalMail, iAllowExternalMail, iAllowSMS, iCtrlSettings, iPrefix);
                frmMail.sCurrentLoginName = oTools.LoginName;
                frmMail.ShowDialog();
            }
            catch (Exception)
            {
            }

        }
        public int GetFileRepCacheDtls(ref string sErr)
        {
            int iRet = 0;
            return iRet;
        }

        /// <summary>
        /// Opens the consolidated comment dialog for one document revision; errors are swallowed.
        /// </summary>
        public void ConsolidatedComments(int iDocID, int iRev_No)
        {
            try
            {
                frmConsolidatedComment ConsolidatedComments = new frmConsolidatedComment(ref oTools);
                ConsolidatedComments.DocID = iDocID;
                ConsolidatedComments.iDocRevNo = iRev_No;
                ConsolidatedComments.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks two caches stale in order: the level cache through LevelTools first, then the
        /// explorer view through UIOperations. Any failure is ignored, so the second step is
        /// skipped silently if the first throws.
        /// </summary>
        public void MakeCacheDirty()
        {
            try
            {
                LevelTools oLevelTools = new LevelTools(ref oTools);
                oLevelTools.MakeCacheDirty();
                UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.eMakeCacheDirty);
                Cursor.Current = Cursors.Default;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts workflow for the copied rows through WBSTools and returns its code. The ref
        /// outputs are whatever WBSTools writes; an exception gives -1 without touching sErr.
        /// </summary>
        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu)
        {
            int iReturn = 0;
            try
            {
                WBSTools oWBStoolsObj = new WBSTools(ref oTools);
                iReturn = oWBStoolsObj.StartWF(oDsCopiedRows, iOrderId, ref sErr, ref bRouteSuccess, ref iRet_Bypass, ref bEnableMenu);
            }
            catch
            {
                iReturn = -1;
            }
            return iReturn;
        }
        /// <summary>
        /// Same as the StartWF overload above, except that bAssignRequired is passed to the
        /// WBSTools constructor.
        /// </summary>
        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string sErr, ref bool bRouteSuccess, ref int iRet_Bypass, ref bool bEnableMenu, bool bAssignRequired)
        {
            int iReturn = 0;
            try
            {
                WBSTools oWBStoolsObj = new WBSTools(ref oTools, bAssignRequired);
                iReturn = oWBStoolsObj.StartWF(oDsCopiedRows, iOrderId, ref sErr, ref bRouteSuccess, ref iRet_Bypass, ref bEnableMenu);
            }
            catch
            {
                iReturn = -1;
            }
            return iReturn;
        }
        public bool ShowInheritRulePF(int iFolderID, ref int iGenoKey, ref int iOrderID, ref string sOrderNo, ref DataSet oDsPrsnlFldr, ref string sErr)
        {
            bool bReturn = false;
            return bReturn;
        }
        public void Prepare_PFPropertiesToInherit(int iFolderID, int iFolderType, ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo)
        {
        }

        public void Prepare_PFPropertiesToInherit_New(int iFolderID, int iFolderType, ref DataSet oDsPFProperties2Inherit, ref int iDocGenoKey, ref int iOrderID, ref string sOrderNo)
        {
        }
        public int GetPersonalFolderContents(Enumerators.Objects eObjectType, int iPersonalFoderId, Enumerators.EnumExplorerView eExplorerView, ref DataSet oDsObjectItems,
                    string sCondition, ref string rsErr)
        {
            int iret = 0;
            return iret;
        }

        /// <summary>
        /// Builds a change request form for iDCRId without showing it, only to run its mandatory
        /// custom property check; returns that result, or -1 after showing the error.
        /// </summary>
        public int CheckMandatoryCustomProperties(int iDCRId)
        {
            int iret = 0;
            try
            {
                frmDCR frmdcr = new frmDCR(ref oTools, iDCRId);
                iret = frmdcr.CheckMandatoryCustomProperties();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                iret = -1;
            }
            return iret;
        }

        /// <summary>
        /// Delegates to a new FrameworkTools, which fills the field, join, where and order-by
        /// fragments for the object type; there is no catch, so exceptions propagate.
        /// </summary>
        public int GetObjectTypeSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, Enumerators.EnumExplorerView eExplorerView, ref string sFields, ref string sJoins, ref string sWhere, ref string sOrderBy, ref string rsErr)
        {
            return new FrameworkTools(ref oTools).GetObjectTypeSQL(eObjectType, iGenoKey_OR_BOMCategory, eExplorerView, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref rsErr);
        }

        /// <summary>
        /// Delegates to a new FrameworkTools for explorer rows of one genealogy key and object
        /// type; no catch, so exceptions propagate.
        /// </summary>
        public int GetExplorerObjectDetailsNucleus(int iGenokey, NucleusEnumerators.Nucleus_Objects oObjectType, 
        string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError)
        {
            return new FrameworkTools(ref oTools).GetExplorerObjectDetailsNucleus(iGenokey, oObjectType, sFilterCondition, ref sFieldList, iViewType, ref iRowCount, sCustomCharFields, ref oDsExplorer, ref sError);
        }

        public int GetObjectPersonalFolderDetailsNucleus(int iFolderID, NucleusEnumerators.Nucleus_Objects oObjectType, string sFiltercondition,
               ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields,
               ref DataSet oDsExplorer, ref string sError,int iPageNumber=1, bool bGetCount=true)
        {
            int iRet = -1;
            return iRet;
        }

        /// <summary>
        /// Lets the user pick a part, but only when oTools.IntegratePart equals CEnum.Status.YES;
        /// otherwise only sPartNo is cleared. iPart_ID changes only when a row comes back, and an
        /// unparsable PART_ID ends in the catch, where the error is shown.
        /// </summary>
        public void GetPartNo(ref int iPart_ID, ref string sPartNo)
        {
            DataSet oPartDs = new DataSet();

            sPartNo=string.Empty;
            try
            {
                if (oTools.IntegratePart == (int)CEnum.Status.YES)
                {
                    PartMaster.frmPartSearch oPart;
                    oPart = new PartMaster.frmPartSearch(ref oTools, 1, "");
                    oPart.MaximizeBox=false;
                    oPart.MinimizeBox = false;
                    oPart.ShowDialog();
                    oPartDs = oPart.PropDsSearchResults;
                    // Results are read into oPartDs before the form is disposed.
                    oPart.Dispose();
                    // Only the first returned row is used.
                    if (oPartDs != null && oPartDs.Tables.Count > 0 && oPartDs.Tables[0].Rows.Count > 0)
                    {
                           sPartNo = oPartDs.Tables[0].Rows[0]["PART_NO"].ToString();
                           iPart_ID = Convert.ToInt32(oPartDs.Tables[0].Rows[0]["PART_ID"].ToString());
                    }
                }
            }
            catch (Exception OEx)
            {
                MessageBox.Show(OEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oPartDs=null;
            }
        }

        /// <summary>
        /// Opens the new-BOM dialog for a part genealogy. It returns 1 and sets iBOM_ID only when
        /// the dialog produced an id above 0; otherwise it returns 0 and leaves iBOM_ID unchanged.
        /// There is no catch, so dialog errors propagate.
        /// </summary>
        public int ShowNewBOM(int iPart_Geno_Key, DataTable oDtGenealogy, Enumerators.ObjectType Obj, bool link,bool bISsNew, ref int iBOM_ID)
        {
            int iRet = 0;
            BOM.frmNewBOM oNewBOM = new BOM.frmNewBOM(ref oTools, iPart_Geno_Key, oDtGenealogy, Obj, link);
            oNewBOM.IsNew = bISsNew;
            oNewBOM.ShowDialog();
            if (oNewBOM.iBOM_iD > 0)
            {
                iBOM_ID = oNewBOM.iBOM_iD;
                iRet = 1;
            }
            return iRet;
        }

        /// <summary>
        /// Opens the group customisation dialog with the given view details and object type and
        /// copies back the update status and the deleted and renamed group lists. The oTools
        /// parameter hides the field inside this method, so the form is built with this.oTools.
        /// Returns 1, or -1 with the message.
        /// </summary>
        public int CustomizeGenoGroups(ref Tools oTools, ref DataSet oDsViewDtls, int iObject, ref int iUpdStat, ref string sDeletedGroups, ref string sRenamedGroups, ref string sErr)
        {
            frmCustomizedGroup oCustomizedGroup = null;
            try
            {
                oCustomizedGroup = new frmCustomizedGroup(ref this.oTools);
                oCustomizedGroup.oDsGroupDetails = oDsViewDtls;
                oCustomizedGroup.ObjectType = iObject;
                oCustomizedGroup.ShowDialog();
                iUpdStat = oCustomizedGroup.iGroupUpdated;
                sDeletedGroups = oCustomizedGroup.sDeletedGroups;
                sRenamedGroups = oCustomizedGroup.sRenamedGroups;
                return 1;

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oCustomizedGroup = null;
            }
        }

        /// <summary>
        /// Opens the scheduling dialog for a rule set, task and order; here the oTools parameter,
        /// not the field, is passed to the form, and errors are swallowed.
        /// </summary>
        public void ShowScheduling(ref Tools oTools, int riRuleSetID, int riTaskId,int riOrderID,string rsCalledFrom)
        {
            try
            {
                frmScheduling usrScheduling = new frmScheduling(ref oTools, riRuleSetID,riTaskId,riOrderID,rsCalledFrom);
                usrScheduling.ShowDialog();
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Delegates BOM completion to a BOMUtilities built from roTools and returns its code; no
        /// catch.
        /// </summary>
        public int CompleteBOMOnTaskRelease(ref Tools roTools, int iBOMId, bool bCompleteSingle, ref string sBOMStatus, ref string sErr)
        {
            BOMUtilities oBOMUTility = new BOMUtilities(ref roTools);
            return oBOMUTility.CompleteBOMOnTaskRelease(iBOMId, bCompleteSingle, ref sBOMStatus, ref sErr);
        }

        /// <summary>
        /// Delegates BOM release with the given action to a BOMUtilities built from roTools; no
        /// catch.
        /// </summary>
        public int ReleaseBOMOnTaskRelease(ref Tools roTools, int iBOMId, Enumerators.BOM_Actions eBOMAction, ref string sBOMStatus, ref string sErr)
        {

            BOMUtilities oBOMUTility = new BOMUtilities(ref roTools);
            return oBOMUTility.ReleaseBOMOnTaskRelease(iBOMId,eBOMAction, ref sBOMStatus, ref sErr);
        }

        /// <summary>
        /// Acts only for DocumentMaster; any other object type returns without showing anything.
        /// oDsNumOpt goes to the form by ref, so its changes reach the caller.
        /// </summary>
        public void ShowNumberingOptions(ref Tools roTools,Enumerators.ObjectType eObject, ref DataSet oDsNumOpt)
        {
            if (eObject != Enumerators.ObjectType.DocumentMaster)
                return;
            frmDocumentNumberGeneration oDocNumOpt = new frmDocumentNumberGeneration(ref oTools, ref oDsNumOpt);
            oDocNumOpt.bIsFromDefaultproperties = true;
            oDocNumOpt.ShowDialog();
        }

        /// <summary>
        /// Fetches documents for the timesheet or order through DocumentTools into roDsDoc; there
        /// is no catch, so exceptions reach the caller.
        /// </summary>
        public void Get_Documents(bool IsCalledFromTimesheet, string sOrderNumber, ref DataSet roDsDoc, ref string sErr)
        {
            DocumentTools o_DocTool = new DocumentTools(ref oTools);
            try
            {
                o_DocTool.Get_Documents(IsCalledFromTimesheet, sOrderNumber, ref roDsDoc, ref sErr);
            }
            finally
            {
                o_DocTool = null;
            }
        }

        /// <summary>
        /// Builds and shows a new-mail form listing the documents named in oDsMail's ATTACHMENTS
        /// table. It needs the MAIL_FILEATTACHTYPE lookup from the cache; if the cache call fails,
        /// the lookup is empty, the table or its IDOC_ID column is missing, or the data query does
        /// not return 1, it returns without any message.
        /// </summary>
        public void SendDocsByMail(DataSet oDsMail, string sSub, string sMsg)
        {
            string sCheckType = string.Empty;
            string sErr = string.Empty;
            string[] rsSQL = new string[1];
            DataSet oDsOut = new DataSet();
            DataSet oDsLookUpTypes = new DataSet();
            int iRet = 0;
            try
            {
                CacheManager oCache = new CacheManager(ref oTools);
                iRet = oCache.GetFromCache("MAIL_FILEATTACHTYPE", ref oDsLookUpTypes, ref sErr);
                if (iRet < 0)
                {
                    return;
                }
                if (oDsLookUpTypes == null || oDsLookUpTypes.Tables.Count == 0 || oDsLookUpTypes.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                if (oDsMail != null && oDsMail.Tables.Contains("ATTACHMENTS") && oDsMail.Tables["ATTACHMENTS"].Rows.Count > 0 && oDsMail.Tables["ATTACHMENTS"].Columns.Contains("IDOC_ID"))
                {
                    // Builds an OR list of ids and skips rows whose IDOC_ID is not an integer. For
                    // ids 5 and 9 the text becomes " IDOC_ID = 5 OR  IDOC_ID = 9".
                    for (var iCount = 0; iCount < oDsMail.Tables["ATTACHMENTS"].Rows.Count; iCount++)
                    {
                        int iAttachDocId;
                        if (!int.TryParse(oDsMail.Tables["ATTACHMENTS"].Rows[iCount]["IDOC_ID"].ToString(), out iAttachDocId))
                            continue;
                        if (sCheckType.Length > 0)
                            sCheckType = sCheckType + " OR ";
                        sCheckType = sCheckType + " IDOC_ID = " + iAttachDocId;
                    }
                    // The query adds placeholder columns (WRENCH_DOC 0, FILE_PATH 'N.A', SL_NO 0,
                    // FILETYPE_ID 0) that the loop below fills or that keep these defaults.
                    rsSQL[0] = "*, SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,FILE_TYPE,0 as WRENCH_DOC,INT_REV_NO as REV_NO,'N.A' as FILE_PATH,0 as SL_NO,0 as FILETYPE_ID  FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID  WHERE " + sCheckType;

                    iRet = oTools.GetData(oTools.Native, rsSQL, ref oDsOut, ref sErr);
                    if (iRet != 1)
                    {
                        return;
                    }
                    if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                    {
                        int iSLNO = 1;
                        DataRow[] drTmp;
                        string sType = string.Empty;
                        int iTmpTypeId = 0;
                        // Numbers rows from 1 in SL_NO and maps each FILE_TYPE to a FILETYPE_ID
                        // from the cached lookup. Single quotes are doubled so the Select filter
                        // stays valid; a type with no match keeps 0.
                        for (var iCount = 0; iCount < oDsOut.Tables[0].Rows.Count; iCount++)
                        {
                            iTmpTypeId = 0;
                            oDsOut.Tables[0].Rows[iCount]["SL_NO"] = iSLNO;
                            iSLNO++;
                            sType = oDsOut.Tables[0].Rows[iCount]["FILE_TYPE"].ToString();
                            drTmp = oDsLookUpTypes.Tables[0].Select("FILETYPE='" + sType.Replace("'", "''") + "'");
                            if (drTmp != null && drTmp.Length != 0)
                            {
                                int.TryParse(drTmp[0]["FILETYPE_ID"].ToString(), out iTmpTypeId);
                                oDsOut.Tables[0].Rows[iCount]["FILETYPE_ID"] = iTmpTypeId;
                            }
                            oDsOut.Tables[0].AcceptChanges();
                        }
                        frmNewMail oNewMail;
                        // The mail form is built only when the query returned rows; with no rows
                        // nothing is shown.
                        oNewMail = new frmNewMail(ref oTools, oDsOut, sSub, sMsg);

                        oNewMail.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowBOMDetails", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns 1 only when the tool's validation returns 1, otherwise -1; on exception sErr
        /// gets the message and it is logged. oDocTools is cleared in finally, as in most methods
        /// below.
        /// </summary>
        public int ValidateReleaseTransDocs(ref DataTable oDt, ref string sErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.ValidateReleaseTransDocs(ref oDt, ref sErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Returns the document status code from DocumentTools unchanged, or -1 with the message if
        /// the call throws.
        /// </summary>
        public int GetDocStatus(int iDocID, ref string sErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.GetDocStatus(iDocID, ref sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Returns 1 only when the tool reports a link to another transmittal with 1; every other
        /// code becomes -1.
        /// </summary>
        public int IsDocLinkedToOtherTransmittal(int iDocID, ref string sErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.IsDocLinkedToOtherTransmittal(iDocID, ref sErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Returns the tool's boolean; an exception leaves false, with the message in sErr.
        /// </summary>
        public bool IsDocLinkedToOtherObjects(int iDocID, ref string sErr)
        {
            bool bIsLinkedToOthers = false;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                bIsLinkedToOthers = oDocTools.IsDocLinkedToOtherObjects(iDocID, ref sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return bIsLinkedToOthers;
        }


        /// <summary>
        /// Opens bulk document handling in LinkToTask mode to add mails, or their attachments, as
        /// documents linked to a task. With iAttach equal to 1 the attachment data and IAttcah are
        /// used, otherwise the mail data. A ShowWindow result below 1 is raised with its message,
        /// and every error ends in the empty catch, so nothing is reported to the caller.
        /// </summary>
        public void ShowMultipleDocumentUI_AddEmailAsLinked(ref Tools roTools, ref int iTaskid, ref DataSet OdsMails, 
            ref DataSet odtAttachments, ref DataSet oDsTempTask, ref int iGenoKey, ref int iAttach)
        {
            frmBulkDocumentHandling oMultiForm = null;
            
            try
            {
                string sErrorMsg = "";
                oMultiForm = new frmBulkDocumentHandling(ref roTools);
                // Set here and again in each branch below, where the branch's own data replaces it
                // before ShowWindow.
                oMultiForm.OutlookMailData = OdsMails;
                oMultiForm.IsFromTaskDetails = 1;
                oMultiForm.StartPosition = FormStartPosition.CenterScreen;
                oMultiForm.EAddFileType = Enumerators.AddFileType.eNone;
                oMultiForm.ECallFrom = CEnum.MultipleDocumentAccessMode.LinkToTask;
                oMultiForm.AccessMode = CEnum.MultipleDocumentAccessMode.LinkToTask;

                oMultiForm.OTools = roTools;
                oMultiForm.IGenoKey = iGenoKey;

                if (iAttach != 1)
                {
                    oMultiForm.OutlookMailData = OdsMails;
                    bool bCancelClick = false;
                    if (oMultiForm.ShowWindow(ref oDsTempTask, -1, string.Empty, -1, string.Empty, ref sErrorMsg, ref bCancelClick) < 1)
                        throw new Exception(sErrorMsg);
                }
                else
                {
                    oMultiForm.OutlookMailData = odtAttachments;
                    oMultiForm.IAttcah = 1;
                    bool bCancel = false;
                    if (oMultiForm.ShowWindow(ref oDsTempTask, -1, string.Empty, -1, string.Empty, ref sErrorMsg, ref bCancel) < 1)
                        throw new Exception(sErrorMsg);
                }

            }
            catch
            {
                //Do Nothing
            }
            finally
            {
                oMultiForm = null;
            }
        }

        public void GetDocDetails(int iTaskid, ref int iDocId, ref Tools roTools)
        {
        }

        /// <summary>
        /// Adds a 1-based SL_NO column to the first table (rows get 1, 2, 3 and so on), shows the
        /// help context picker and returns its Help_id in sContextID. A table that already has
        /// SL_NO makes Columns.Add throw, and the method then returns -1 with sContextID unchanged.
        /// </summary>
        public int ShowHelp(DataSet oDsHelp, ref string sContextID)
        {
            int iRet = -1;
            int ik = 1;
            try
            {
                oDsHelp.Tables[0].Columns.Add("SL_NO", typeof(int));
                oDsHelp.AcceptChanges();
                foreach (DataRow dr1 in oDsHelp.Tables[0].Rows)
                {
                    dr1["SL_NO"] = ik;
                    ik++;
                }
                oDsHelp.AcceptChanges();
                frmHelpContext frmContext = new frmHelpContext(ref oTools, oDsHelp);
                frmContext.StartPosition = FormStartPosition.CenterScreen;
                frmContext.ShowDialog();
                // Read after the dialog has closed and before Close, so the selection is still
                // available.
                sContextID = frmContext.Help_id;
                frmContext.Close();
                iRet = 1;
            }
            catch
            {
                //do nothing
            }
            return iRet;
        }
        /// <summary>
        /// Starts InterFaceThread.StartThread on a new thread at highest priority and returns at
        /// once; the outcome of that work is not reported here. The lambda captures voDsInfo, so
        /// the thread reads the same DataSet object the caller passed. Only failures to create or
        /// start the thread are logged, and the oTools parameter hides the field.
        /// </summary>
        public void ShowDownload(ref Tools oTools, DataSet voDsInfo)
        {
            try
            {
                InterFaceThread oInterface = new InterFaceThread(ref oTools);
                Thread oThreadStart = new Thread(() => oInterface.StartThread(voDsInfo));
                oThreadStart.Priority = ThreadPriority.Highest;
                oThreadStart.Start();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDownload", "cInterFaceImpl", "Framework");

            }
        }

        /// <summary>
        /// Same as ShowDownload but runs StartReplicationThread on the new thread.
        /// </summary>
        public void ShowReplicationDownload(ref Tools oTools, DataSet voDsInfo)
        {
            try
            {
                InterFaceThread oInterface = new InterFaceThread(ref oTools);
                Thread oThreadStart = new Thread(() => oInterface.StartReplicationThread(voDsInfo));
                oThreadStart.Priority = ThreadPriority.Highest;
                oThreadStart.Start();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowReplicationDownload", "cInterFaceImpl", "Framework");

            }
        }

        /// <summary>
        /// Opens the order form for iOrderID modally, titled "Project-" plus the order number and
        /// centred, with minimise, maximise and help buttons off; errors are swallowed.
        /// </summary>
        public void ShowProjectDetails(int iOrderID, string sOrderNo, ref string sErr)
        {
            frmOrder oOrder = null;
            try
            {
                oOrder = new frmOrder(ref oTools);
                oOrder.Text = "Project-" + sOrderNo;
                oOrder.iProjectId = iOrderID;
                oOrder.StartPosition = FormStartPosition.CenterScreen;
                oOrder.MinimizeBox = false;
                oOrder.MaximizeBox = false;
                oOrder.HelpButton = false;
                oOrder.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                oOrder = null;
            }
        }
        /// <summary>
        /// Opens file iFileID in the PDF viewer through Utilities.DocumentTools with both flags
        /// true, and returns that call's code; exceptions are logged and leave -1.
        /// </summary>
        public int ViewFile(int iFileID, ref string sErr)
        {
            int iRet = -1;
            bool bViewOnly = true;
            Utilities.DocumentTools oCorrespondenceTools = null;
            try
            {
                oCorrespondenceTools = new Utilities.DocumentTools(ref oTools);
                iRet = oCorrespondenceTools.ViewinPDFViewer(iFileID, true, bViewOnly, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowTransmittal", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oCorrespondenceTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Fetches workflow users, resource groups, budget cost and hours and lead time for a task
        /// from WBSTools; there is no catch, so exceptions reach the caller.
        /// </summary>
        public void GetTaskWorkflowResources(int riWFTeamId, int riTaskId, int riTaskRevNo, bool rbDocumentTask, int riDocumentGenealogyId, int riOrderId, int riSystemId, int riAreaId, int riDoNotCalculateBudgetted, ref decimal riBudgettedCost, ref decimal riBudgettedHrs, ref decimal riTotalLeadTime, ref DataSet oDsResources, ref DataSet oDsResGrpDetails, ref DataSet oDsCopyTaskRes, ref string sErr)
        {
            WBSTools oWBSTools = new WBSTools(ref oTools);
            oWBSTools.Get_UsersFromWorkflow(riWFTeamId, riTaskId, riTaskRevNo, rbDocumentTask, riDocumentGenealogyId, riOrderId, riSystemId, riAreaId, riDoNotCalculateBudgetted, ref riBudgettedCost, ref riBudgettedHrs, ref riTotalLeadTime, ref oDsResources, ref oDsResGrpDetails, ref oDsCopyTaskRes, ref sErr);
            oWBSTools = null;
        }
        /// <summary>
        /// Forwards the resource rows to WBSTools.AddResources; the ref array and rsErr carry its
        /// outputs, and there is no catch.
        /// </summary>
        public void AddResourcesToTask(int riTaskId, int riTaskRevNo, DataSet oDsResource, ref string[] rsInsertResourceQuery, ref string rsErr)
        {
            WBSTools oWBSTools = new WBSTools(ref oTools);
            oWBSTools.AddResources(riTaskId, riTaskRevNo, oDsResource, ref rsInsertResourceQuery, ref rsErr);
            oWBSTools = null;

        }

        /// <summary>
        /// Opens an associated document, optionally an old revision; only a tool result of 1 gives
        /// 1, every other code and any exception give -1.
        /// </summary>
        public int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, bool bCalledForOldRev, ref string sErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.ViewAssociatedDocument(iDocID, iAssociatedID, iAssoicatedType, bCalledForOldRev, ref sErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Shows associated-document details; only a tool result of 1 gives 1.
        /// </summary>
        public int ShowAssoDetails(int iDocIDAsso, int iAssoicatedType, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.ShowAssoDetails(iDocIDAsso, iAssoicatedType, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Uses oUtiTools, the Utilities DocumentTools, instead of oDocTools, created if needed and
        /// cleared in finally; only a result of 1 gives 1.
        /// </summary>
        public int Copy_Associated(int viAssociatedDocumentID, int iCheckRight, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oUtiTools == null)
                    oUtiTools = new Utilities.DocumentTools(ref oTools);
                if (oUtiTools.Copy_Associated(viAssociatedDocumentID, iCheckRight, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oUtiTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Copies a referenced document revision to a target path returned in rsTargetPath. Any
        /// code other than 1 is raised as an ApplicationException with rsErr, which the catch logs
        /// and writes back into rsErr, so the result is always 1 or -1.
        /// </summary>
        public int Copy_Referenced(int viReferencedDocID, int viReferencedDocRevNo, ref string rsTargetPath, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oUtiTools == null)
                    oUtiTools = new Utilities.DocumentTools(ref oTools);
                if (oUtiTools.Copy_Referenced(viReferencedDocID, viReferencedDocRevNo, ref rsTargetPath, ref rsErr) == 1)
                    iRet = 1;
                else
                    throw new ApplicationException(rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oUtiTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens document viewDocID through DocumentTools.Show; 1 only when the tool returns 1.
        /// </summary>
        public int Show(int viDocID, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Show(viDocID, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// A negative iRevNo uses the single-argument View, which opens the current document; zero
        /// or more opens that revision.
        /// </summary>
        public int View(int viDocID, ref string rsErr, int iRevNo=-1, int iVersionNo=-1)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if ((iRevNo < 0 ? oDocTools.View(viDocID, ref rsErr) : oDocTools.View(viDocID, iRevNo, ref rsErr)) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Returns the tool's code unchanged; an exception leaves -1. oDocTools is not cleared
        /// here, so a later call can reuse it.
        /// </summary>
        public int View(int viDocID, int viRevisionNo, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.View(viDocID, viRevisionNo, ref rsErr);
            }
            catch
            {
            }
            finally
            {
            }
            return iRet;
        }

        /// <summary>
        /// Forwards the id list to DocumentTools; failures are swallowed, and oDocTools is kept
        /// after the call.
        /// </summary>
        public void CancelCommentingOrReview(List<int> iDocIDList)
        {
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                oDocTools.CancelCommentingOrReview(iDocIDList);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows document details modally with workspace context. A form left in oDocDetails by an
        /// earlier call is reused instead of a new one, and the field is always cleared in finally.
        /// iCalledForRcpt equal to 1 opens with the FILE_RECEIPTS group expanded; attachments are
        /// shown only when oTools.bShowAttachments is set.
        /// </summary>
        public void ShowDocumentDetails(int iDocId, bool bExternal, DataSet oDsPassDoc, int iCalledForRcpt, int iCalledFromRoutedDocument, int iCalledFromWorkspace, ref string rsErr)
        {
            try
            {
                if (oDocDetails == null)
                    oDocDetails = new frmDocDetails(ref oTools);
                // All options are applied on every call, so a reused form gets this call's
                // document, flags and workspace rows.
                oDocDetails.DocumentID = iDocId;
                oDocDetails.MaximizeBox = true;
                oDocDetails.MinimizeBox = false;
                oDocDetails.WS_CalledFromWorkspace = iCalledFromWorkspace;
                oDocDetails.WS_IsCalledFromRoutedDocument = iCalledFromRoutedDocument;
                oDocDetails.WS_WorkSpaceDetails = oDsPassDoc;
                oDocDetails.CanUpdateStatus = bExternal;//Notification issue
                if (iCalledForRcpt == 1)
                {
                    oDocDetails.bExpandGroup = true;
                    oDocDetails.iGroupToExpand = (int)Enumerators.DocumentTabs.FILE_RECEIPTS;
                }
                if (oTools.bShowAttachments)
                {
                    oDocDetails.showDocumentAttachments = true;
                }
                else
                {
                    oDocDetails.showDocumentAttachments = false;
                }
                oDocDetails.ShowDialog();
                oDocDetails.BringToFront();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    //Log Error in log file
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", "ShowDocumentDetails", "Framework");
                }
                catch
                {
                }
            }
            finally
            {
                oDocDetails = null;
            }
        }

        /// <summary>
        /// Returns the tool's code unchanged, or -1 with rsErr set and the error logged when it
        /// throws.
        /// </summary>
        public int RemoveAssoicatedDocument(int iDocID, int iAssociatedID, int iAssoicatedType, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.RemoveAssoicatedDocument(iDocID, iAssociatedID, iAssoicatedType, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterface.cs", "FrameWork");
                }
                catch { }

            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Removes a reference between two document revisions; returns the tool's code, or -1 with
        /// rsErr on exception.
        /// </summary>
        public int RemoveReferencedDocument(int iReferencedDocID, int iReferencedDocRevNo, int iDocID, int iDocRevno, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.RemoveReferencedDocument(iReferencedDocID, iReferencedDocRevNo, iDocID, iDocRevno, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "FrameWork");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Runs the plain check-in or check-out for iDocID and returns the tool's code; the
        /// overload further down adds existence and transfer checks first.
        /// </summary>
        public int CheckIn_CheckOut(int iDocID, ref DataSet oDsDocs, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.Check_In_Out(iDocID, ref oDsDocs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Lets the user pick document genealogy keys and levels, with the current values going in
        /// as the form's starting state. Only a DialogResult of OK copies the selection back; any
        /// other close empties both strings. Errors are logged and leave them as they were.
        /// </summary>
        public void ShowDocGenoKeys(ref Tools roTools, ref string sGenoKey, ref string sDocLevels)
        {
            try
            {
                frmDocGenealogy oDocGeno = new frmDocGenealogy(ref roTools, ref sGenoKey, ref sDocLevels);
                oDocGeno.ShowDialog();
                if (oDocGeno.DialogResult == DialogResult.OK)
                {
                    sGenoKey = oDocGeno.sGeno;
                    sDocLevels = oDocGeno.sDocLevels;
                }
                else
                {
                    sGenoKey = string.Empty;
                    sDocLevels = string.Empty;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocGenoKeys", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks in every document in the list; the tool may change the list through its ref
        /// argument, and an exception puts its message in ErrorOnFailure.
        /// </summary>
        public void MultipleCheckIn(ref List<int> IDocList, ref string ErrorOnFailure)
        {
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                oDocTools.MultipleCheckIn(ref IDocList, ref ErrorOnFailure);
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MultipleCheckIn", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
        }
        /// <summary>
        /// iRet is both a ref argument to the tool and the value returned; the tool's return code
        /// is what ends up in iRet and is returned, and it is -1 on exception.
        /// </summary>
        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref int iRet, ref string rsErr)
        {
            iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.Get_DocumentDetails(oDsInput, ref roDsDocDetails, ref iRet, ref rsErr);
            }
            catch (Exception ex)
            {
                iRet = -1;
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_DocumentDetails", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Checks that the document exists and loads its details, then lets
        /// HandlePrevFileTransportStatus settle any earlier file transfer before the check-in or
        /// check-out runs. Errors give -1 with rsErr and a log entry.
        /// </summary>
        public int CheckIn_CheckOut(int iDocID, Enumerators.FileOperationType eFileOperationType, ref DataSet oDsDocs, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                bool bDocumtExists = false;
                string sErr = string.Empty;
                if (oDocTools.IsDocumentExists(iDocID, ref bDocumtExists, ref sErr) < 1)
                    throw new Exception(sErr);
                // A missing document raises message M_9099 resolved for the DOC module.
                if (!bDocumtExists)
                    throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), (int)CAppGlobaliser.Modules.DOC, true));
                DataSet oDsDocDetails = new DataSet();
                if (oDocTools.Get_DocumentDetails(iDocID, ref oDsDocDetails, ref sErr) < 1)
                    throw new Exception(sErr);
                string sTempErr = string.Empty;
                int iRet2 = 0;
                // Outcome of the transfer check: below 1 with text is an error; below 1 without
                // text returns 1 and skips Check_In_Out; exactly 1 continues to Check_In_Out;
                // above 1 leaves the result at -1.
                iRet2 = oDocTools.HandlePrevFileTransportStatus(iDocID, oDsDocDetails, eFileOperationType, ref sTempErr);
                if (iRet2 < 1)
                {
                    if (sTempErr.Length > 0)
                        throw new Exception(sTempErr);
                    iRet = 1;
                }
                else if (iRet2 == 1)
                    iRet = oDocTools.Check_In_Out(iDocID, ref oDsDocs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Copies stored file iFileID to sDestinationFileName through FileManager, passing 0 as its
        /// last argument; returns 1 only when that call returns 1.
        /// </summary>
        public int Copy(int iFileID, string sDestinationFileName, ref string ErrorOnFailure)
        {
            int iRet = -1;
            try
            {
                if (oFileMgr == null)
                    oFileMgr = new FileManager.FileManager(ref oTools);
                if (oFileMgr.Copy(iFileID, sDestinationFileName, ref ErrorOnFailure, 0) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl.cs", "Framework");
                }
                catch { }
            }
            finally
            {
                oFileMgr = null;
            }
            return iRet;
        }
        /// <summary>
        /// Copies document viDocID through DocumentTools; only a result of 1 gives 1.
        /// </summary>
        public int Copy(int viDocID, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Copy(viDocID, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Copies the document out with the given category through DocumentTools; only a result of
        /// 1 gives 1.
        /// </summary>
        public int CopyOutWorkspace(int viDocID, int iCategory,ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.CopyOutWorkspace(viDocID,iCategory, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens the BOM details form for iBomId in DETAILS action, centred and modal; errors give
        /// the message in sErr and a log entry.
        /// </summary>
        public void ShowItemDetails(int iBomId, ref string sErr)
        {
            frmBOMDetails oBOM = null;
            try
            {
                oBOM = new frmBOMDetails(iBomId, CEnum.Action.DETAILS, ref oTools);
                oBOM.StartPosition = FormStartPosition.CenterScreen;
                oBOM.ShowDialog();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowItemDetails", "InterFaceThread", "Framework");
            }
            finally
            {
                oBOM = null;
            }
        }
        /// <summary>
        /// Opens the document with the workspace rows and the from-task flag passed on unchanged;
        /// only a result of 1 gives 1.
        /// </summary>
        public int Show(int viDocID, DataSet voDsWorkspace, bool vbCallFromTask, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Show(viDocID, voDsWorkspace, vbCallFromTask, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Show", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Calls DocumentTools.Show with riMoveUpDownStatus, which the tool can update; only a
        /// result of 1 gives 1.
        /// </summary>
        public int ShowDocumentDetails(int viDocID, ref int riMoveUpDownStatus, ref string rsErr, int iRevNo = -1, int iVersionNo = -1)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Show(viDocID, ref riMoveUpDownStatus, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocumentDetails", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens or saves the file through DocumentTools, passing the optional panel on, which is
        /// null when the caller omits it; the source path comes back in sSourcePath.
        /// </summary>
        public int OpenSaveDocuments(int iFileId, string sTargetPath, int iObjId, int iAssoType, ref string sSourcePath, ref string rsErr, Panel oPanel = null)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.OpenSaveDocuments(iFileId, sTargetPath, iObjId, iAssoType, ref sSourcePath, ref rsErr, oPanel) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "OpenSaveDocuments", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;


        }
        /// <summary>
        /// Sends document iDocID on in its workflow. If the document has no workflow, one is
        /// assigned and on success message M_825 is shown. If it has one, the workflow details and
        /// workspace rows are loaded, and when OBJECT_GUID_UNGUIDED is "1" or "0" the
        /// multifunctional workflow send screen opens. Errors end as -1 with rsErr.
        /// </summary>
        public int ShowWorkflowforAutoVue(int iDocID, ref string rsErr)
        {
            int iRet = -1;
            bool bIsWFExist = false;
            bool bCheckDocStatus = false;
            int iAttachedTo = 0;
            DataSet oDsOut = new DataSet();
            string sErr = "";

            DocumentTools oDocTools = new DocumentTools(ref oTools);
            Utilities.WBSPublicTools ow_WBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
            cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
            CommonSearch oCommonSearch = new CommonSearch(ref oTools);
            try
            {
                int iTASK_ID = -1;
                string Err = string.Empty;
                if (ow_WBSPublicTools.Get_Task_ID(iDocID, NucleusEnumerators.Nucleus_Objects.DOCUMENT_MASTER, ref iTASK_ID, ref Err) < 1)
                {
                    rsErr = Err;
                    iRet = -1;
                }
                // Fills bIsWFExist, bCheckDocStatus and iAttachedTo for the document under the
                // object type "DOC".
                iRet = oWorkFlow.HasWorkFlowIsGuidedWorkflow(iDocID, "DOC", ref bIsWFExist, ref bCheckDocStatus, ref iAttachedTo, ref sErr);
                if (!bIsWFExist)
                {
                    iRet = oDocTools.AssignWorkflow(iDocID, true, ref sErr);
                    // Assignment result: a non-1 code with text fails; 1 succeeds with a message;
                    // a non-1 code with no text is returned as it is.
                    if (iRet != 1 && sErr != "")
                    {
                        rsErr = sErr;
                        iRet = -1;
                    }
                    else if (iRet == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_825"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRet = 1;
                    }
                }
                else
                {
                    bool bNonTransWF = false;
                    List<string> lobjectID = new List<string>();
                    lobjectID.Add(Convert.ToString(iDocID));

                    if (oWorkFlow.GetWorkFlowDetails("DOC", ref lobjectID, ref bNonTransWF, ref sErr) > 0)
                    {
                        if (oDocTools.GetDocumentWorkspaceData(iDocID, ref oDsOut, ref sErr) < 1)
                        {
                            throw new Exception(sErr);
                        }

                        // No workspace rows for the document is raised as an error with the fixed
                        // inactive-user text.
                        if (oDsOut != null && oDsOut.Tables.Count > 0 && oDsOut.Tables[0].Rows.Count > 0)
                        {
                            if (oDsOut.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() == "1" || oDsOut.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() == "0")
                                iRet = oCommonSearch.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.MultiFunctionalWF, oDsOut, cWorkFlow.SendUIOption.FromCommonUI, ref sErr);
                        }
                        else
                            throw new Exception("This user is not an active user to send the document.");
                    }
                    // A -1 from the send screen becomes an error; any other outcome, including no
                    // workflow details at all, is reported as 1.
                    if (iRet == -1)
                        throw new Exception(sErr);
                    iRet = 1;
                }

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "", "Document");
                }
                catch
                {
                }
                rsErr = sErr;
                iRet = -1;
            }
            finally
            {
                oWorkFlow = null;
                ow_WBSPublicTools = null;
            }
            return iRet;
        }

        /// <summary>
        /// Checks out document iDocID after confirming it has details, exists and is not already
        /// checked out. Each failure shows a message and returns, except a details failure, which
        /// returns silently; bCheckOutCancelled is set only when Checkout actually runs. After a
        /// successful checkout the document's FILE_ID is read and a new frmDocDetails refreshes the
        /// file size; that last lookup sits outside the try, so its errors reach the caller.
        /// </summary>
        public void HandleCheck_In_Out(int iDocID, ref bool bCheckOutCancelled)
        {
            bool bDocExist = false;
            string sErr = string.Empty;
            int iRet = -1;

            DataSet oDsDocs = new DataSet();
            DataSet odsDoc = new DataSet();
            string sCheckoutby = string.Empty;

            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                iRet = oDocTools.Get_DocumentDetails(iDocID, ref odsDoc, ref sErr);
                if (iRet != 1)
                {
                    return;
                }

                iRet = oDocTools.IsDocumentExists(iDocID, ref bDocExist, ref sErr);
                if (iRet != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!bDocExist)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708090, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (iDocID > 0)
                {
                    CheckinCheckoutStatus(iDocID, ref sCheckoutby);
                }
                // A non-empty COUT_BY means the file is held; the checkout is skipped and the
                // fixed already-checked-out text is shown below.
                if (sCheckoutby.Length > 0)
                {
                    iRet = -1;
                    sErr = " The file is already been checked out.";
                }
                else
                {
                    iRet = oDocTools.Checkout(iDocID, ref oDsDocs, ref sErr);
                    bCheckOutCancelled = oDocTools.bCheckOutCancelled;
                }
                
                // Any result other than 1 ends the method; an empty or blank error text is not
                // shown.
                if (iRet != 1)
                {
                    if (!sErr.Trim().Equals(""))
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "", "Interface");
                }
                catch { }
                return;
            }
            // Runs only after a successful checkout, because every other path has returned above.
            if (iDocID > 0)
            {
                DataSet oDs = new DataSet();
                string[] sSql = new string[1];

                sSql[0] = "*,select FILE_ID from DOC_INFO where IDOC_ID=" + iDocID;
                if (oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr) < 0)
                    throw new Exception(sErr);

                int iFileID = -1;
                if (oDs != null && oDs.Tables != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                    oDocDetails = new frmDocDetails(ref oTools);
                    oDocDetails.ShowFileSize(iFileID);
                }
            }
        }
        /// <summary>
        /// Reads COUT_BY for the document's file into sCheckoutby. With no matching row the value
        /// passed in stays unchanged; errors are shown in a message box and not thrown.
        /// </summary>
        private void CheckinCheckoutStatus(int iDocId, ref string sCheckoutby)
        {
            try
            {
                int iRet = -1;
                string[] sSql = new string[1];
                DataSet oDS = new DataSet();
                string sErr = string.Empty;

                sSql[0] = "*,SELECT COUT_BY FROM DOC_INFO INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = DOC_INFO.FILE_ID  WHERE IDOC_ID=" + iDocId;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDS, ref sErr);
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    sCheckoutby = oDS.Tables[0].Rows[0]["COUT_BY"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Replaces the document's file; a result below 1 is raised with its text.
        /// bReplaceCancelled is copied only after a successful call, and when the new file row is
        /// returned a frmDocDetails instance refreshes the size for its FILE_ID. Empty messages are
        /// logged but not shown.
        /// </summary>
        public void ReplaceDoc_AutoVue(int iDocID, ref bool bReplaceCancelled)
        {
            DataSet oDsNew = new DataSet();
            string sErr = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                if (oDocTools.Replace_Doc(iDocID, ref oDsNew, ref sErr) < 1)
                    throw new Exception(sErr);
                bReplaceCancelled = oDocTools.bReplaceCancelled;
                if (oDsNew != null && oDsNew.Tables.Count > 0 && oDsNew.Tables[0].Rows.Count > 0)
                {
                    int iFileID = -1;
                    int.TryParse(oDsNew.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                    oDocDetails = new frmDocDetails(ref oTools);
                    oDocDetails.ShowFileSize(iFileID);
                }
            }
            catch (Exception ex)
            {
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "", "Interface");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
        }

        /// <summary>
        /// Returns the tool's code straight from the try; the finally still clears oDocTools before
        /// the method returns.
        /// </summary>
        public int PromptAndSentDocTask(int iDocId, bool bPrompt, ref string sErr)
        {
            int iRet = -1;
            try
            {                
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.PromptAndSentDocTask(iDocId, bPrompt, ref sErr);
                return iRet;

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = -1;
                oTools.ErrorLog(ex.ToString(), ex.Message, "PromptAndSentDocTask", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }


        /// <summary>
        /// PromptToSend is set on the tool before the add, so iPromptToSend (1 when omitted) is in
        /// effect during AddAssociatedDocument.
        /// </summary>
        public int AddAssociatedDocument(int iDocId, int iAssoType, DataSet oDsAssoSchema, ref string rsErr, int iPromptToSend = 1)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                oDocTools.PromptToSend = iPromptToSend;
                iRet = oDocTools.AddAssociatedDocument(iDocId, iAssoType, oDsAssoSchema, ref rsErr);
                return iRet;

            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRet = -1;
                oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Fills oDsAssoSchema with the associated-document schema from DocumentTools; errors leave
        /// the message in sErr.
        /// </summary>
        public void GetAssociatedSchema(ref DataSet oDsAssoSchema, ref string sErr)
        {
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);

                oDocTools.GetAssociatedSchema(ref oDsAssoSchema, ref sErr);
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
        }
        /// <summary>
        /// Replaces the document's file through DocumentTools; only a result of 1 gives 1, and
        /// errors set rsErr without logging.
        /// </summary>
        public int Replace_Doc(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Replace_Doc(viDocID, ref roDs, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens the associated-document form with the link object, revision values and bReplace,
        /// built with this instance's oTools; errors are swallowed.
        /// </summary>
        public void ReplaceAssoDoc(int iLnkObjId, int iAssoDocID, string sLCSRevNO, string sUsrRevNo, int iAssoVerNo, bool bReplace, ref Tools roTools)
        {
            frmAddAssoicated frmAssI = null;
            try
            {
                frmAssI = new frmAddAssoicated(iLnkObjId, iAssoDocID, sLCSRevNO, sUsrRevNo, iAssoVerNo, bReplace, ref oTools);
                frmAssI.StartPosition = FormStartPosition.CenterScreen;
                frmAssI.ShowDialog();
            }
            catch { }
            finally
            {
                frmAssI = null;
            }
        }
        /// <summary>
        /// Opens the version history of an associated document, centred and modal; errors leave the
        /// message in sErr.
        /// </summary>
        public void ShowAssoDetails(int iDocIDAsso, ref string sErr)
        {
            frmAssoVersionHistory frmAssI = null;
            try
            {
                frmAssI = new frmAssoVersionHistory(iDocIDAsso, ref oTools);
                frmAssI.StartPosition = FormStartPosition.CenterScreen;
                frmAssI.ShowDialog();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            finally
            {
                frmAssI = null;
            }
        }
        /// <summary>
        /// Previews a document revision and version with the chosen viewer setting; the path and
        /// error rows come back through the ref arguments, and only a tool result of 1 gives 1.
        /// </summary>
        public int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sPath, ref DataSet oDsErr, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.PRevViewDocuments(iDocID, iRevNo, iVerNo, eViewerSetting, ref sPath, ref oDsErr, ref rsErr) == 1)
                    iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return iReturn;
        }
        /// <summary>
        /// Runs the workflow-team search with bDocument as its flag and iWFTeamId as the starting
        /// team; the final argument passed is false. Returns the search code, or -1 with the
        /// message.
        /// </summary>
        public int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bDocument, ref string sErr, int iWFTeamId, bool bSelMultiple = false)
        {
            int iRetVal = 0;
            string sTeamName = string.Empty;
            CommonSearch oCommonSearch = new CommonSearch(ref oTools);

            try
            {
                oCommonSearch.ICalledFrom = iCalledFrom;
                iRetVal = oCommonSearch.Get_WFTeam(ref oDsSearch, ref sTeamName, bDocument, ref sErr, iWFTeamId, false);
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oCommonSearch = null;
            }
        }
        /// <summary>
        /// Like the overload above, but seeds the team name with sDesignName and sets
        /// bCanChangeWFName on the search before it runs.
        /// </summary>
        public int Get_WFTeam(ref DataSet oDsSearch, int iCalledFrom, ref bool bNonTransWFTOnly, bool bCanChangeWFName, ref string sErr, string sDesignName, int iWFTeamId)
        {
            int iRetVal = 0;
            string sTeamName = string.Empty;
            CommonSearch oCommonSearch = new CommonSearch(ref oTools);
            try
            {
                sTeamName = sDesignName;
                oCommonSearch.ICalledFrom = iCalledFrom;
                oCommonSearch.bCanChangeWFName = bCanChangeWFName;
                iRetVal = oCommonSearch.Get_WFTeam(ref oDsSearch, ref sTeamName, bNonTransWFTOnly, ref sErr, iWFTeamId,false);
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                oCommonSearch = null;
            }
        }
        /// <summary>
        /// Opens the workflow design picker with bNonTransWF set. oDsDesign is replaced only when
        /// the picker returns data, and the method returns 1 whether or not a design was chosen.
        /// </summary>
        public int Get_WfDesgin(ref DataSet oDsDesign, bool bNonTransWF, ref string sErr)
        {
            try
            {
                frmSelWorkFlow oFrmSelWorkFlow = new frmSelWorkFlow(1, ref oTools);
                oFrmSelWorkFlow.bNonTransWF = bNonTransWF;
                oFrmSelWorkFlow.ShowDialog();
                if (oFrmSelWorkFlow.oDsRes != null)
                {
                    oDsDesign = oFrmSelWorkFlow.oDsRes;
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Opens the assign-workflow dialog for the object rows. Returns 0 with message M_6607 when
        /// cancelled, -1 with M_6192 when the dialog reports iAssignSuccess -1, and otherwise the
        /// chosen workflow team id, so a positive result is an id rather than 1.
        /// bBypassOnStartWorkFlow is false on both failure paths.
        /// </summary>
        public int AssignWF(ref DataTable oDtObjects, string sObjType, ref int iWFTeam_id, int iOrderID, int iSystem, int iArea, bool bForMulti, bool bShowExtStages, ref bool bBypassOnStartWorkFlow, ref string sErr)
        {
            try
            {
                frmAssignWF oAssWF = new frmAssignWF(ref oDtObjects, ref oTools);
                oAssWF.iSystemId = iSystem;
                oAssWF.iAreaCodeId = iArea;
                oAssWF.iOrderID = iOrderID;
                oAssWF.iWorkFlowTeamID = iWFTeam_id;
                oAssWF.sObjectType = sObjType;
                oAssWF.bIsMultipleAssign = bForMulti;
                oAssWF.ShowWorkflowsWithExternalStages = bShowExtStages;
                oAssWF.ShowDialog();
                if (oAssWF.DialogResult == DialogResult.Cancel) { 
                    bBypassOnStartWorkFlow = false;
                    sErr = WMsg.MsgManager.GetMessage("M_6607");
                    return 0;
                }
                if (oAssWF.iAssignSuccess == -1) {
                    bBypassOnStartWorkFlow = false;
                    sErr = WMsg.MsgManager.GetMessage("M_6192");
                    return -1; 
                }
                bBypassOnStartWorkFlow = oAssWF.BypassOnStartWorkFlow;
                return oAssWF.iWorkFlowTeamID;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Routes the rows in bulk through CommonSearch; per-object errors come back in
        /// oDsErrors_Route, and an exception gives -1 with its message.
        /// </summary>
        public int BulkRoute(ref DataSet oDsRoutingData, string sObject, ref DataSet oDsErrors_Route, ref string sErr_RouteTask)
        {
            int iReturn = 0;
            try
            {
                CommonSearch oCommonSearch = new CommonSearch(ref oTools);
                iReturn = oCommonSearch.BulkRoute(ref oDsRoutingData, sObject, ref oDsErrors_Route, ref sErr_RouteTask);
                return iReturn;
            }
            catch (Exception ex)
            {
                sErr_RouteTask = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Previews an associated document with the viewer setting; the target path comes back in
        /// sTargetPath, and only a tool result of 1 gives 1.
        /// </summary>
        public int PreviewAssoDocument(int viAssociatedDocumentID, Enumerators.ControlSettings.ViewerSettings eViewerSetting, ref string sTargetPath, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.PreviewAssoDocument(viAssociatedDocumentID, eViewerSetting, ref sTargetPath, ref rsErr) == 1)
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens the customer workspace through WBSTools; there is no catch, so exceptions
        /// propagate after finally clears oWBSTools.
        /// </summary>
        public int ShowCustomerWorkspace(DataSet voDsTaskWSDetails, ref string rsEr)
        {
            int iRet = -1;
            try
            {
                if (oWBSTools == null)
                    oWBSTools = new WBSTools(ref oTools);
                if (oWBSTools.ShowCustomerWorkspace(voDsTaskWSDetails, ref rsEr) == 1)
                {
                    iRet = 1;
                }
            }
            finally
            {
                oWBSTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Attaches associated documents in bulk through DocumentTools; no catch, so exceptions
        /// propagate after finally clears oDocTools.
        /// </summary>
        public int BulkAttachAssociatedDoc(DataTable voDtObjectDetails, string vsObjectType, int viLoadFrom, int viAssoType, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oDocTools == null)
                    oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.BulkAttachAssociatedDoc(voDtObjectDetails, vsObjectType, viLoadFrom, viAssoType, ref rsErr) == 1)
                {
                    iRet = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Reads the workflow team id for an object into riWfTeamId. oWorkflow is created on first
        /// use and kept for later calls; only a result of 1 gives 1.
        /// </summary>
        public int GetTeamId(int iObjId, string sObjType, ref int riWfTeamId, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                if (oWorkflow == null)
                    oWorkflow = new cWorkFlow(ref oTools);
                if (oWorkflow.GetTeamId(iObjId, sObjType, ref riWfTeamId, ref rsErr) == 1)
                {
                    iRet = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// Opens the change request with origin eDocumentMaster, using "CR-" plus the number as
        /// both title and Tag, centred and modal; errors are swallowed.
        /// </summary>
        public void ShowCRFromDocUsageInfo(int iCRId, string sCrNo, ref Shared.Tools roTools)
        {
            try
            {
                frmDCR oCRDetails = new ChangeManagement.frmDCR(ref oTools, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eDocumentMaster, iCRId);
                oCRDetails.Text = "CR-" + sCrNo;
                oCRDetails.Tag = "CR-" + sCrNo;
                oCRDetails.StartPosition = FormStartPosition.CenterScreen;
                oCRDetails.ShowDialog();
            }
            catch { }
        }
        /// <summary>
        /// Opens the change notice with "CN-" plus the number as both title and Tag, centred and
        /// modal; errors are swallowed.
        /// </summary>
        public void ShowCNFromDocUsageInfo(int iCNId, string sCnNo, ref Shared.Tools roTools)
        {
            try
            {
                frmDCN oCNDetails = new ChangeManagement.frmDCN(ref oTools, iCNId);
                oCNDetails.Text = "CN-" + sCnNo;
                oCNDetails.Tag = "CN-" + sCnNo;
                oCNDetails.StartPosition = FormStartPosition.CenterScreen;
                oCNDetails.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Marked Obsolete with the error flag true, so any code that calls it fails to compile.
        /// </summary>
        [Obsolete("Method not in use",true)]
        public int SendExternalMail(int iMail_ID, ref string sErr)
        {
            int iRet = -1;
            try
            {

                if (oUtiMailTools == null)
                    oUtiMailTools = new Utilities.MailTools(ref oTools);
                if (oUtiMailTools.SendExternalMail(iMail_ID, ref sErr) == 1)
                {
                    iRet = 1;
                }
            }
            finally
            {
                oDocTools = null;
            }
            return iRet;
        }
        /// <summary>
        /// The return value only says whether the check ran (1) or threw (-1); membership comes
        /// back in bIsAdminGrp, which is true only when GetAdminAccess returns 1. Both outputs are
        /// reset before the check.
        /// </summary>
        public int UserInAdminGroup(ref bool bIsAdminGrp, ref string ErrorOnFailure)
        {
            int iRet = -1;
            LevelSecurity oSecurity = null;
            try
            {
                ErrorOnFailure = string.Empty;
                bIsAdminGrp = false;
                oSecurity = new LevelSecurity(ref oTools);
                if (oSecurity.GetAdminAccess(oTools.LoginName, ref ErrorOnFailure) == 1)
                    bIsAdminGrp = true;
                iRet = 1;
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
            }
            finally
            {
                oSecurity = null;
            }
            return iRet;
        }

        /// <summary>
        /// Asks for a revise reason and returns it only when the dialog closes with OK; otherwise,
        /// or on error, it returns an empty string.
        /// </summary>
        public string ViewReasonRevise()
        {
            string sReason =string.Empty;
            try
            {
                frmReqRejRes frmReqRej = new frmReqRejRes(ref oTools,"Revise");
                if (frmReqRej.ShowDialog() == DialogResult.OK)
                    sReason = frmReqRej.RejectReason;
            }
            catch
            {
            }
            return sReason;
        }

        /// <summary>
        /// Shows the revise history of WBS iWBS_ID, or only the history when bOnlyHistory is set;
        /// errors are logged first and then shown.
        /// </summary>
        public void ViewReviseHistory(int iWBS_ID, DataSet oDsReviseDtls, bool bOnlyHistory)
        {
            try
            {
                Reopen frmReopen = new Reopen(iWBS_ID, bOnlyHistory, "WBS", oDsReviseDtls,ref oTools);
                frmReopen.ShowDialog();
            }
            catch(Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "approve WBS", "cInterfaceImpl");
                }
                catch { }
                MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }

        }
        /// <summary>
        /// Shows a question dialog with help rows and returns that form's DialogResult member,
        /// which is a string on that form, in s_YesNO. On error s_YesNO keeps its incoming value
        /// and the error is logged.
        /// </summary>
        public void ShowMultipleHelpWindow(string sMessage, DataSet oDsHelp, string UIFrom, bool bNoChoice, ref string s_YesNO)
        {
            try
            {
                frmMessageDetails frmMsgDtls = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                frmMsgDtls.sShowMessage = sMessage;
                frmMsgDtls.oDsDetails = oDsHelp;
                frmMsgDtls.UIFrom = UIFrom;
                frmMsgDtls.NoChoice = bNoChoice;
                frmMsgDtls.ShowDialog();
                s_YesNO = frmMsgDtls.DialogResult;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowMultipleHelpWindow", "cInterfaceImpl", "Framework");
                }
                catch { }
            }
        }
        /// <summary>
        /// Lets the user pick task genealogy and levels. On OK both are copied back; on cancel only
        /// bCancelled is set, and it is only ever set to true here, so the caller must initialise
        /// it.
        /// </summary>
        public void SelectTaskGenealogy(ref Tools roTools, ref string rsGeno, ref string rsTskLevels, bool rIsSingle, ref bool bCancelled)
        {
            try
            {
                frmTaskGenealogy frmTskGeno = new frmTaskGenealogy(ref oTools, ref rsGeno, ref rsTskLevels, rIsSingle);
                frmTskGeno.ShowDialog();
                if (!frmTskGeno.bCancelled)
                {
                    rsGeno = frmTskGeno.sTaskGeno;
                    rsTskLevels = frmTskGeno.sTskLevels;
                }
                else
                    bCancelled = frmTskGeno.bCancelled;
                frmTskGeno.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Sets the rule set for task iTaskId through WBSTools built from the oTools parameter,
        /// which hides the field; errors give -1 and a log entry.
        /// </summary>
        public int SetRuleset(int iTaskId, ref Shared.Tools oTools, ref string sErr)
        {
            int iRet = -1;
            try
            {
                WBSTools oWbsTool = new WBSTools(ref oTools);
                iRet = oWbsTool.SetRuleset(iTaskId, ref sErr);
            }
            catch (Exception ex)
            {
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetRuleset", "cInterfaceImpl", "Framework");
                }
                catch { }
            }
            return iRet;
        }

        /// <summary>
        /// Builds a frmDocDetails without showing it, only to call its AddComment for the document.
        /// </summary>
        public void AddComment(int iComment, int iDocId)
        {
            try
            {
                frmDocDetails oDocuments = new frmDocDetails(ref oTools);
                oDocuments.AddComment(iComment, iDocId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ViewSpecter", "Framework");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Assigns the document genealogy into the task through WBSFunctions and returns its code;
        /// an exception is shown and logged and leaves 0.
        /// </summary>
        public int AssignDocumentGenealogyintoTask(int iTaskId, ref string sErr)
        {
            int iReturn=0;
            try
            {
                WBSFunctions oWorkspaceFunction = new WBSFunctions(ref oTools);
                iReturn = oWorkspaceFunction.AssignDocumentGenealogyintoTask(iTaskId,ref sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "AssignDocumentGenealogyintoTask", "Framework");
                }
                catch
                {
                }
            }
            return iReturn;
        }

        /// <summary>
        /// A negative result with text is shown, logged and turned into -1; a negative result
        /// without text is returned unchanged.
        /// </summary>
        public int ViewSpector(int iDocID, int iRev, ref string sErr)
        {
            int iRet = 0;
            try
            {
                DocumentTools oViewSpector = new DocumentTools(ref oTools);
                iRet = oViewSpector.ViewSpecter(iDocID, iRev, ref sErr);
                if (iRet < 0 && sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                iRet = -1;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "AssignDocumentGenealogyintoTask", "Framework");
                }
                catch
                {
                }
            }
            return iRet;
        }
        //to view specter to attach as a comment
        public void ViewSpecter(ref DataSet oDsSpecter, ref  bool bOK)
        {
            // Lets the user choose one associated item for signing and trims oDsSpecter's first
            // table to the rows whose DOC_ID_ASSO matches that choice. The first row's
            // LINK_OBJECT_ID must be an integer; an empty table or a bad value ends in the catch.
            // When the user does not press OK, bOK is false and the data is left untouched.
            try
            {
                int iDoc_ID = -1;
                int iFileID = -1;
                string sExtensions = string.Empty;
                frmSelectSpecterForSignature oFrmSelectSpecter = new frmSelectSpecterForSignature(ref oTools);
                oFrmSelectSpecter.IDOC_ID = Convert.ToInt32(oDsSpecter.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString());
                oFrmSelectSpecter.GridData = oDsSpecter;
                oFrmSelectSpecter.ShowDialog();
                if (oFrmSelectSpecter.IsOKclicked == false)
                {
                    bOK = false;
                    return;
                }
                else
                    bOK = true;
                iDoc_ID = oFrmSelectSpecter.SelectedSpecter;
                iFileID = oFrmSelectSpecter.SelectedSpecterFileID;
                sExtensions = System.IO.Path.GetExtension(oFrmSelectSpecter.SelectedFilename);

                DataSet oDsSpectermp = new DataSet();
                // Select runs on a copy because the original table is cleared next; the found rows
                // belong to the copy and survive the Clear, and ImportRow copies them back. A
                // choice with no matching rows leaves the table empty.
                oDsSpectermp = oDsSpecter.Copy();
                DataRow[] Foundrows = oDsSpectermp.Tables[0].Select("DOC_ID_ASSO=" + iDoc_ID);
                oDsSpecter.Tables[0].Rows.Clear();
                DataTable dtData = new DataTable();
                if (Foundrows != null && Foundrows.Length > 0)
                {
                    foreach (DataRow drData in Foundrows)
                    {
                        oDsSpecter.Tables[0].ImportRow(drData);
                    }
                }
                oDsSpecter.AcceptChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "ViewSpecter", "Framework");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the multifunctional workflow send screen for task iTaskId. The first
        /// workflow-detail row's SEQUENCE becomes the selected sequence, or -1 when blank; then
        /// every row whose ROUTE_SUB_TYPE is not eMULTIFUNCTIONAL is removed, so only
        /// multifunctional routes are shown. Returns the screen's code, or -1 when there are no
        /// details or on error.
        /// </summary>
        public int SentTask(int iTaskId, ref string sErr)
        {
            int iRet = -1;
            WBSTools oTaskWMSTool = new WBSTools(ref oTools);
            List<string> lobjectList = new List<string>();
            lobjectList.Add(iTaskId.ToString());
            DataSet odsWFDetails = new DataSet();
            CommonSearch oCommonSearch = new CommonSearch(ref oTools);
            int user_Count = -1;
            DataRow[] oDr = null;
            try
            {
                if (oTaskWMSTool.GetWorkFolwDetails(lobjectList, ref odsWFDetails, ref sErr) > 0)
                {
                    if (odsWFDetails != null && odsWFDetails.Tables.Count > 0 && odsWFDetails.Tables[0].Rows.Count > 0)
                    {
                        // The sequence is read before the filter below, so it comes from the first
                        // row of the unfiltered data.
                        if (Convert.ToString(odsWFDetails.Tables[0].Rows[0]["SEQUENCE"]) != string.Empty)
                        {
                            oCommonSearch.iSelectedSequence = Convert.ToInt32(odsWFDetails.Tables[0].Rows[0]["SEQUENCE"].ToString());
                        }
                        else
                        {
                            oCommonSearch.iSelectedSequence = -1;
                        }
                        oDr = odsWFDetails.Tables[0].Select("ROUTE_SUB_TYPE <> " + (int)Shared.Nucleus_Workflow.WF_ROUTE_SUB_TYPES.eMULTIFUNCTIONAL);
                        if (oDr != null && oDr.Length > 0)
                        {
                            // Rows are removed from the table one by one using the array Select
                            // returned, so the loop does not index the shrinking row collection.
                            for (int i = 0; i < oDr.Length; i++)
                            {
                                odsWFDetails.Tables[0].Rows.Remove(oDr[i]);
                            }
                            odsWFDetails.AcceptChanges();
                        }
                        iRet = oCommonSearch.ShowWorkFlow(cWorkFlow.DefaultWorkflowTab.MultiFunctionalWF, odsWFDetails, cWorkFlow.SendUIOption.FromCommonUI, ref user_Count, ref sErr);
                        if (iRet == -1)
                            throw new Exception(sErr);
                    }
                }
            }
            catch (Exception ex)
            {
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SentTask", "cInterfaceImpl", "Framework");
                }
                catch
                {
                }
            }
            return iRet;
        }
        /// <summary>
        /// Opens the compare dashboard for the WBS and the two compared values; there is no catch.
        /// </summary>
        public void ShowCompareDashBoard(ref Tools roTools, int iWBS_ID, int iSourceValue, int iDestinationValue, int iOrderId)
        {
            frmCompareDashBoard frm = new frmCompareDashBoard(ref roTools,iWBS_ID,iSourceValue,iDestinationValue,iOrderId);
            frm.ShowDialog();
        }
        /// <summary>
        /// bKeepCo_Status needs at least two entries: [1] is passed to the form, and [0] true runs
        /// the check-in directly (comment load, then check-in) without showing the dialog, while
        /// false shows it. oDsXrefSet is attached only when iCheck is 1, and the outputs are read
        /// from the form on both paths.
        /// </summary>
        public void ShowCheckinComments_Form(ref Tools roTools, ref DataSet roDs, int viDocID, DataSet oDsXrefSet, DataSet oDsNucleusDoc, int iOrderID, ref string sCheckoutPath_DT, ref DataSet coDs_DT, ref bool bReplaceCancelled, int iCheck, ref DataTable oDtCheckinDet, bool[] bKeepCo_Status)//Checkin_chkout & CheckIn_CheckOut
        {
            frmCheckInComments FrmCheckIn = new frmCheckInComments(ref roTools, ref roDs, viDocID);

            if (iCheck == 1)
            {
                FrmCheckIn.oDsXrefsSet = oDsXrefSet;
            }

            FrmCheckIn.NucleusDocDetails = oDsNucleusDoc;
            FrmCheckIn.OrderId = iOrderID;
            FrmCheckIn.bKeepCo_Status_ChkinCmmt = bKeepCo_Status[1];

            if (bKeepCo_Status[0])
            {
                FrmCheckIn.CheckinCommentLoad_Main();
                FrmCheckIn.CheckinFileMain();  
            }
            else
            {
                FrmCheckIn.ShowDialog();
            }
            sCheckoutPath_DT = FrmCheckIn.sCheckiFileTodelete;
            coDs_DT = FrmCheckIn.coDs;
            bReplaceCancelled = FrmCheckIn.bReplaceCancelled;
        }
        /// <summary>
        /// With bChkOutWindowCache_Status false the dialog is always shown. When true,
        /// CheckOutComments_Load_Main reports a status: empty shows the dialog, any text checks the
        /// file out straight away without it. coDs and DialogResult are read back in every case.
        /// </summary>
        public void ShowCheckOutComments_Form(ref Tools roTools, ref DataSet roDs, int viDocID, bool bChkOutWindowCache_Status, ref DataSet coDs_DT, ref DialogResult DialogResult_ref)
        {
            string scheckoutwindowstatus = string.Empty;
            frmCheckOutComments FrmCheckOutComments = new frmCheckOutComments(ref roTools, ref roDs, viDocID);
            if (bChkOutWindowCache_Status)
            {
                FrmCheckOutComments.CheckOutComments_Load_Main(ref scheckoutwindowstatus);
                if (scheckoutwindowstatus == string.Empty)  
                    {
                        FrmCheckOutComments.ShowDialog(); 
                    }
                    else
                    {
                        FrmCheckOutComments.CheckoutFile_Main();
                    }
            }
            else
            {
                FrmCheckOutComments.ShowDialog();
            }
            coDs_DT = FrmCheckOutComments.coDs;
            DialogResult_ref = FrmCheckOutComments.DialogResult;
        }

        /// <summary>
        /// Opens the timesheet view customiser with the arguments 14 and 7 and returns the chosen
        /// view name and id after it closes.
        /// </summary>
        public void TimesheetCustomizationView(ref Tools roTools, ref string sViewName, ref int iViewID)
        {
            frmCustomiseTimesheetViews frmCustomizeTimesheetViews = new frmCustomiseTimesheetViews(ref oTools,14,7);
            frmCustomizeTimesheetViews.ShowDialog();
            sViewName = frmCustomizeTimesheetViews.sViewName;
            iViewID = frmCustomizeTimesheetViews.iSelViewID;
        }

        public void UnHideWorkspaceDetails(ref Tools roTools, int iModValue)
        {
        }

        /// <summary>
        /// Sets a static flag on frmWorkspacePreview, so it applies to the class as a whole rather
        /// than to one preview instance.
        /// </summary>
        public void SetWSPreviewCancel()
        {
            frmWorkspacePreview.bCancel = true;
        }
        /// <summary>
        /// Logs in through cAccessControl and returns 1 on SUCCESS, otherwise -1 with rsError.
        /// LoginSuccessStatus is cleared before the attempt and set only on success, so a failed
        /// login leaves it false. A -1 code raises rsError, or "Failed to login." when rsError is
        /// empty; any other non-success code returns -1 with rsError as the gateway left it.
        /// </summary>
        public int Login(int iServerID, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int iActionFlag, ref string sLanguage, ref string rsError)
        {
            string sServiceError = string.Empty;
            string sTemp = string.Empty;
            string sDomainToken = string.Empty;
            DateTime dNextIdleTime = oTools.NextIdleTime;
            DateTime dTimeNextIdleTimeServiceValue = new DateTime();
            int iRet = -1;
            try
            {
                Nucleus_GateWay.cAccessControl oAccCtrl = new cAccessControl(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                oTools.LoginSuccessStatus = false;
                oReturnCode_Nucleus = oAccCtrl.Login(iServerID, sLoginName, sPassword, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref iActionFlag, ref sLanguage, ref rsError);
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }
                if (oReturnCode_Nucleus == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iRet = 1;
                    oTools.LoginSuccessStatus = true;
                    // After a successful login the idle deadline is recomputed;
                    // oTools.NextIdleTime changes only when GetNextIdleTime returns 1, otherwise
                    // it keeps its earlier value.
                    if (GetNextIdleTime(ref dTimeNextIdleTimeServiceValue, ref sServiceError) == 1)
                    {
                        oTools.NextIdleTime = dTimeNextIdleTimeServiceValue;
                    }
                }
            }
            catch (Exception ex)
            {
                rsError = ex.Message;
            }
            return iRet;
        }


        /// <summary>
        /// Same flow as the first Login, with the one-time password and user id also passed to the
        /// access control.
        /// </summary>
        public int Login(int iServerID, string sOTP, int iUserId, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref int 	iActionFlag , ref string sLanguage, ref string rsError)
        {
            string sServiceError = string.Empty;
            string sTemp = string.Empty;
            string sDomainToken = string.Empty;
            DateTime dNextIdleTime = oTools.NextIdleTime;
            DateTime dTimeNextIdleTimeServiceValue = new DateTime();
            int iRet = -1;
            try
            {
                Nucleus_GateWay.cAccessControl oAccCtrl = new cAccessControl(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                oTools.LoginSuccessStatus = false;
                oReturnCode_Nucleus = oAccCtrl.Login(iServerID, sOTP, iUserId, sLoginName, sPassword, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref iActionFlag , ref sLanguage, ref rsError);
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }
                if (oReturnCode_Nucleus == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iRet = 1;
                    oTools.LoginSuccessStatus = true;
                    if (GetNextIdleTime(ref dTimeNextIdleTimeServiceValue, ref sServiceError) == 1)
                    {
                        oTools.NextIdleTime = dTimeNextIdleTimeServiceValue;
                    }
                }
            }
            catch (Exception ex)
            {
                rsError = ex.Message;
            }
            return iRet;
        }

		/// <summary>
		/// Same flow again for the overload without password or action flag, passing sOTP and the
		/// login name.
		/// </summary>
		public int Login(int iServerID, string sOTP, string sLoginName, string sWorkStationId, string sWorkStationName, ref string sToken, ref string sLoginId, ref string 	sLanguage , ref string rsError)
        {
            string sServiceError = string.Empty;
            string sTemp = string.Empty;
            string sDomainToken = string.Empty;
            DateTime dNextIdleTime = oTools.NextIdleTime;
            DateTime dTimeNextIdleTimeServiceValue = new DateTime();
            int iRet = -1;
            try
            {
                Nucleus_GateWay.cAccessControl oAccCtrl = new cAccessControl(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                oTools.LoginSuccessStatus = false;
                oReturnCode_Nucleus = oAccCtrl.Login(iServerID, sOTP, sLoginName, sWorkStationId, sWorkStationName, ref sToken, ref sLoginId, ref sLanguage, ref rsError);
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length > 0)
                {
                    throw new Exception(rsError);
                }
                if ((int)oReturnCode_Nucleus == -1 && rsError.Length == 0)
                {
                    throw new Exception("Failed to login.");
                }
                if (oReturnCode_Nucleus == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iRet = 1;
                    oTools.LoginSuccessStatus = true;
                    if (GetNextIdleTime(ref dTimeNextIdleTimeServiceValue, ref sServiceError) == 1)
                    {
                        oTools.NextIdleTime = dTimeNextIdleTimeServiceValue;
                    }
                }
            }
            catch (Exception ex)
            {
                rsError = ex.Message;
            }
            return iRet;
        }
        /// <summary>
        /// Logs out the session token. A -1 code raises rsError, which is logged; only SUCCESS
        /// returns 1 and clears LoginSuccessStatus. Errors are not rethrown, so the caller sees
        /// only -1.
        /// </summary>
        public int Logout(string sToken, ref string rsError)
        {
            string sServiceError = string.Empty;
            string sTemp = string.Empty;
            int iRet = -1;
            try
            {
                Nucleus_GateWay.cAccessControl oAccCtrl = new cAccessControl(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                oReturnCode_Nucleus = oAccCtrl.Logout(sToken, ref rsError);
                if ((int)oReturnCode_Nucleus == -1)
                {
                    throw new Exception(rsError);
                }
                if ((int)oReturnCode_Nucleus == -1 && sServiceError.Length > 0)
                {
                    throw new Exception("Failed to logout.");
                }
                if (oReturnCode_Nucleus == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    iRet = 1;
                    oTools.LoginSuccessStatus = false;
                }
            }
            catch (Exception oException)
            {
                oTools.ErrorLog(oException.ToString(), oException.Message, "Logout", "InterFaceThread", "Framework");
            }
            return iRet;
        }
        /// <summary>
        /// Computes the session idle deadline in local-clock terms. It reads the server time and
        /// the login expiry, then shifts the expiry by the whole minutes between the server and
        /// local clocks: with the server 5 minutes ahead, an expiry of 10:30 becomes 10:25. Minutes
        /// are truncated, so a 4.9-minute gap shifts by 4. If the server time, the expiry or
        /// anything else fails, the deadline is local time plus 2 minutes and -1 is returned.
        /// </summary>
        public int GetNextIdleTime(ref DateTime dNextIdleTime, ref string sServiceError)
        {
            string sServiceError1 = string.Empty;
            string sTemp = string.Empty;
            DateTime dTimeNextIdleTime = new DateTime();
            string sServerTime = string.Empty;
            DateTime dServerDateTime = new DateTime();
            DateTime dEndTime = new DateTime();
            try
            {
                Nucleus_GateWay.cAccessControl oAccCtrl = new cAccessControl(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                // Round-trips the local time through a yyyy/MM/dd HH:mm:ss string, dropping
                // fractions of a second so both times compare at whole seconds.
                DateTime.TryParse(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), out dEndTime);
                if (oTools.GetDate(ref sServerTime, ref sServiceError) != 1)
                {
                    dNextIdleTime = dEndTime.AddMinutes(2);
                    return -1;
                }
                // Same formatting for the server time; Convert.ToDateTime throws on text it cannot
                // parse, which lands in the catch.
                DateTime.TryParse(Convert.ToDateTime(sServerTime).ToString("yyyy/MM/dd HH:mm:ss"), out dServerDateTime);
                oReturnCode_Nucleus = oAccCtrl.GetLoginTimeExpiry(ref dTimeNextIdleTime, ref sServiceError);
                if ((int)oReturnCode_Nucleus == -1)
                {
                    dNextIdleTime = dEndTime.AddMinutes(2);
                    return -1;
                }
                // Equal clocks skip both branches, so the expiry is returned as the gateway gave
                // it.
                if (dServerDateTime > dEndTime)
                {
                    dTimeNextIdleTime = dTimeNextIdleTime.AddMinutes(-(int)(dServerDateTime - dEndTime).TotalMinutes);
                }
                else if (dServerDateTime < dEndTime)
                {
                    dTimeNextIdleTime = dTimeNextIdleTime.AddMinutes((int)(dEndTime - dServerDateTime).TotalMinutes);
                }
                dNextIdleTime = dTimeNextIdleTime;
                return 1;
            }
            catch
            {
                dNextIdleTime = dEndTime.AddMinutes(2);
                return -1;
            }
        }
        public int BulkRoute(Enumerators.Objects ObjectType, DataSet SelectedObjectInfo, string ObjectIdColumnName,
        bool SendTaskForDocument, bool ExcludeNoWfObjects, bool AssignWfForNoWfObjects, ref bool ObjectsSent, ref string ErrorMsg, ref DataSet oDsErrors, bool bFromExplorer = false)
        {
            int iRet = -1;
            return iRet;
        }
        /// <summary>
        /// Fetches workspace rows for the given objects and merges them into WorkspaceData. Only
        /// DOC and TSK are handled, and only when InCurrentStageUsersWS is true; in every other
        /// case nothing is merged and 1 is returned.
        /// </summary>
        public int GetWorkSpcaeData(Enumerators.Objects ObjectType, string CommaSeperatedObjectIds, bool InCurrentStageUsersWS, ref DataSet WorkspaceData, ref string ErrorMsg)
        {
            int iRet = -1;
            DataSet oDsTempWS = new DataSet();
            List<string> lObjectIds = new List<string>();
            // Keeps only integer ids: "12, x,7" yields 12 and 7 and the filter " AND OBJECT_ID
            // IN(12,7)". A null input is treated as empty, and an input with no valid ids gives an
            // empty IN list.
            foreach (string sObjectId in (CommaSeperatedObjectIds ?? string.Empty).Split(','))
            {
                int iObjectId;
                if (int.TryParse(sObjectId.Trim(), out iObjectId))
                    lObjectIds.Add(iObjectId.ToString());
            }
            string sWhere = " AND OBJECT_ID IN(" + string.Join(",", lObjectIds) + ")";
            string sFields = string.Empty;
            string sJoins = string.Empty;
            string[] sOrderBy = new string[1];
            ErrorMsg = string.Empty;
            DocumentTools oDocumentTool = new DocumentTools(ref oTools);
            try
            {
                if (InCurrentStageUsersWS)
                {
                    if (ObjectType == Enumerators.Objects.DOC)
                    {
                        // A negative code counts as failure only when it carries a message.
                        if (oDocumentTool.GetDocumentWorkspaceData(ref oDsTempWS, ref ErrorMsg, ref sFields, ref sJoins, 0, false, ref sWhere, ref sOrderBy, "")<0 &&
                               ErrorMsg.Length > 0)
                            throw new Exception(ErrorMsg);
                    }
                    else if (ObjectType == Enumerators.Objects.TSK)
                    {
                        Nucleus_GateWay.cWorkBreakdownStructure oWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);

                        // The task workspace is read for the compiled login name with the same
                        // OBJECT_ID filter; a non-success code with a message fails.
                        if (oWBS.GetTaskWorkspace(oTools.CompileSQL(oTools.LoginName), 0, "", sWhere, ref oDsTempWS, ref ErrorMsg) != 
                            NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && ErrorMsg.Length > 0)
                            throw new Exception(ErrorMsg);
                    }
                }
                if (oDsTempWS != null && oDsTempWS.Tables.Count > 0 && oDsTempWS.Tables[0].Rows.Count > 0)
                {
                    if (WorkspaceData != null && WorkspaceData.Tables.Count > 0 && WorkspaceData.Tables[0].Rows.Count > 0)
                    {
                        // A key of RUN_ID, ROUTING_ID and ROUTING_SUB_ID on existing rows makes
                        // Merge update matching rows instead of adding duplicates; it is set only
                        // when the target already holds rows. WorkspaceData must not be null when
                        // rows are found, or the merge ends in the catch with -1.
                        WorkspaceData.Tables[0].PrimaryKey = new DataColumn[] { WorkspaceData.Tables[0].Columns["RUN_ID"],
                            WorkspaceData.Tables[0].Columns["ROUTING_ID"], WorkspaceData.Tables[0].Columns["ROUTING_SUB_ID"]};
                        WorkspaceData.AcceptChanges();
                    }
                    WorkspaceData.Merge(oDsTempWS);
                }
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                ErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ErrorMsg, "GetWorkSpcaeData", "FrameworkTools", "WrenchENT");
                }
                catch
                {
                }
            }
            finally
            {
                sOrderBy = null;
                oDsTempWS = null;
                oDocumentTool = null;
            }
            return iRet;
        }

        /// <summary>
        /// ReferenceType is cast straight to DocumentTools.ReferenceAddType, so it must hold a
        /// value of that enum. oDocTools is replaced with a new tool and kept after the call;
        /// bReferenceAdded is false unless the tool sets it.
        /// </summary>
        public int AddReferencedDocument(DataSet oDsDocSelected, int ReferenceType, ref bool bReferenceAdded, ref string sErr)
        {
            int iRet = -1;
            try
            {
                bReferenceAdded = false;
                DocumentTools.ReferenceAddType eReferenceType = (DocumentTools.ReferenceAddType)ReferenceType;
                oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.AddReference(oDsDocSelected, eReferenceType, ref bReferenceAdded, ref sErr);
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            return iRet;
        }
        /// <summary>
        /// Opens the assign-workflow dialog for a single document add, seeded with the current
        /// team, users, mail and approval settings. Cancel returns -1 with message M_6609 and
        /// changes none of the ref values; otherwise the form's values are copied back and 1 is
        /// returned. Errors are logged and return -1.
        /// </summary>
        public int AssignWorkflowToObjects(int iOrderID, int iDocSystemCodeId, int iDocAreaCodeId, int iGenoKey, ref int iTeamID,
            ref string sWorkflowTeam, ref bool bGuidedorUnguided, bool bShowExtenalStage, int iAddDocUi,
            ref int iDefaultMail, ref string sApproveType, ref DataSet oDsPreUsersInfo, ref DataSet oDsMFUsers, ref DataSet oDsmailInfo,
            ref DataTable oDtRes, ref bool bBypassOnStartWf, ref string sErr)
        {
            int iRet = -1;
            try
            {
                frmAssignWF oFrmAssignWF = new frmAssignWF(iOrderID, iGenoKey, ref this.oTools);
                oFrmAssignWF.ShowWorkflowsWithExternalStages = bShowExtenalStage;
                oFrmAssignWF.bCallforSingleAdd = true;
                oFrmAssignWF.oDsGuidedUsers = oDsPreUsersInfo;
                oFrmAssignWF.oDsUnGuidedUsers = oDsMFUsers;
                oFrmAssignWF.oDsConfigMail = oDsmailInfo;
                oFrmAssignWF.oDtToBeReplyUser = oDtRes;
                oFrmAssignWF.iWorkFlowTeamID = iTeamID;
                oFrmAssignWF.sTeamName = sWorkflowTeam;
                oFrmAssignWF.iDefMail = iDefaultMail;
                oFrmAssignWF.sAppType = sApproveType;
                oFrmAssignWF.sObjectType = "DOC";
                oFrmAssignWF.bSelectedTab = bGuidedorUnguided;
                oFrmAssignWF.AreaCodeForDoc = iDocAreaCodeId;
                oFrmAssignWF.ShowDialog();
                // Cancel is tested first, so none of the form values below are copied on a
                // cancelled dialog.
                if (oFrmAssignWF.DialogResult == DialogResult.Cancel)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6609");
                    return iRet;
                }

                oDsPreUsersInfo = oFrmAssignWF.oDsGuidedUsers;
                oDsMFUsers = oFrmAssignWF.oDsUnGuidedUsers;
                oDsmailInfo = oFrmAssignWF.oDsConfigMail;

                iTeamID = oFrmAssignWF.iWorkFlowTeamID;
                sWorkflowTeam = oFrmAssignWF.sTeamName;
                iDefaultMail = oFrmAssignWF.iDefMail; ;
                sApproveType = oFrmAssignWF.sAppType;
                bGuidedorUnguided = oFrmAssignWF.bSelectedTab;
                bBypassOnStartWf = oFrmAssignWF.BypassOnStartWorkFlow;
                iRet = 1;
                return iRet;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AssignWorkflowToObjects", "DocumentTools", "Document");
                }
                catch
                {
                }
                return iRet;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens the export template dialog for the object type; 1 after it closes, 0 for an
        /// ApplicationException and -1 for any other exception, both with the message in sErr.
        /// </summary>
        public int ShowExportTemplate(int iExportTmpltObjectType, ref string sErr)
        {
            int iReturn = -1;
            try
            {
                frmExportTemplate oExportTemplate = new frmExportTemplate(ref oTools, iExportTmpltObjectType);
                oExportTemplate.ShowDialog();
                iReturn = 1;
            }
            catch (ApplicationException ex)
            {
                iReturn = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sErr = ex.Message;
            }
            return iReturn;
        }
        /// <summary>
        /// On OK a copy of the template fields is returned, so later changes inside the form do not
        /// reach the caller; cancel returns 0 with the outputs unchanged.
        /// </summary>
        public int ShowTemplateSelecter(int iExportTmpltObjectType, ref DataSet oDsTemplateFields, ref bool bChooseCols, ref bool bBasic, ref string sFilePath, ref int iGenoKey, ref string sErr)
        {
            int iReturn = -1;
            try
            {
                frmGenerateTemplate oTemplateSelecter = new frmGenerateTemplate(ref oTools, iExportTmpltObjectType);
                oTemplateSelecter.ShowDialog();
                if (oTemplateSelecter.bOk)
                {
                    oDsTemplateFields = oTemplateSelecter.oDsTemplateFiels.Copy();
                    bChooseCols = oTemplateSelecter.bChooseCols;
                    bBasic = oTemplateSelecter.bBasic;
                    sFilePath = oTemplateSelecter.sFilePath;
                    iReturn = 1;
                }
                else
                    iReturn = 0; // If user wants to cancel the Selecter dialog.
            }
            catch (ApplicationException ex)
            {
                iReturn = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iReturn = -1;
                sErr = ex.Message;
            }
            return iReturn;
        }

        public int DocWorkflowValidation(Enumerators.Objects ObjectType, ref DataTable SelectedObjectInfo,
            ref string sType)
        {
            int iRet = -1;
            return iRet;
        }
        /// <summary>
        /// The origin type picks the search: 0 customers, 1 vendors, 2 other units, 3 disciplines;
        /// a negative or larger value returns with both outputs unchanged. Only the first returned
        /// row is used, read from that search's name and code columns. A search code other than 1
        /// shows its message, if any, and is logged.
        /// </summary>
        public void SelectOriginName(int OriginTypeId, ref string OriginName, ref string OriginNameCode)
        {
            int iRet = -1;
            DataSet oDsSearch = null;
            string sErr = string.Empty;
            string sDisColName = string.Empty;
            string sCodeColName = string.Empty;
            CommonSearch oSearch = null;
            try
            {
                if (OriginTypeId < 0)
                    return;
                oDsSearch = new DataSet();
                oSearch = new CommonSearch(ref oTools);
                if (OriginTypeId == 0)
                {
                    sDisColName = "NAME";
                    sCodeColName = "CUSTOMER_CODE";
                    iRet = oSearch.Get_Customer(ref oDsSearch, ref sErr);
                }
                else if (OriginTypeId == 1)
                {
                    sDisColName = "VENDOR_NAME";
                    sCodeColName = "VENDOR_CODE";
                    iRet = oSearch.Get_Vendor(ref oDsSearch, ref sErr);
                }
                else if (OriginTypeId == 2)
                {
                    sDisColName = "OTHER_UNIT_NAME";
                    sCodeColName = "OTHER_UNIT_CODE";
                    iRet = oSearch.Get_OtherUnit(ref oDsSearch, ref sErr);
                }
                else if (OriginTypeId == 3)
                {
                    sDisColName = "DISPLN_NAME";
                    sCodeColName = "DISPLN_CODE";
                    iRet = oSearch.Get_Discipline(ref oDsSearch, 0, ref sErr);
                }
                else
                    return;
                if (iRet != 1)
                    throw new Exception(sErr);
                if (oDsSearch != null && oDsSearch.Tables.Count > 0 && oDsSearch.Tables[0].Rows.Count > 0)
                {
                    OriginName = oDsSearch.Tables[0].Rows[0][sDisColName].ToString();
                    OriginNameCode = oDsSearch.Tables[0].Rows[0][sCodeColName].ToString();
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectOriginName", "DocumentTools", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDsSearch = null;
                oSearch = null;
            }
        }
        /// <summary>
        /// Reads the series description and its external and internal revision numbers for one
        /// revision series by joining the header and detail tables; returns GetData's code, or that
        /// code with the message on exception.
        /// </summary>
        public int GetRevisionSeriesDetailsForDocument(int iRevSeriesId, ref DataSet oDsRevSeries, ref string sErr)
        {
            string[] sSql = new string[1];
            int iRet = 0;
            try
            {
                sSql[0] = "*,SELECT REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO,REV_SERIES_DTL_MSTR.REV_SERIES_ID FROM " +
                    " REV_SERIES_HDR_MST INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID WHERE REV_SERIES_HDR_MST.REV_SERIES_ID=" + iRevSeriesId;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsRevSeries, ref sErr);
                return iRet;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetRevisionSeriesDetailsForDocument", "cInterfaceImpl", " WrenchENT");
                }
                catch
                {
                }
                return iRet;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Opens the advanced search as a fixed 900 by 600 selection dialog; bMultiple allows
        /// several documents and bCorrespondence sets CallFromCorrespondence. roDs is replaced only
        /// when the search returns data, and 1 is returned even when nothing was chosen.
        /// </summary>
        public int Get_Documents(ref DataSet roDs, bool bMultiple, bool bCorrespondence, ref string rsErr)
        {
            int iRet = -1;
            try
            {
                frmAdvancedSearch frmadvsrc;
                frmadvsrc = new frmAdvancedSearch(ref oTools);
                frmadvsrc.Height = 600;
                frmadvsrc.Width = 900;
                frmadvsrc.StartPosition = FormStartPosition.CenterScreen;
                frmadvsrc.MaximizeBox = false;
                frmadvsrc.MinimizeBox = false;
                frmadvsrc.MDI_ChildMode = 1;
                frmadvsrc.iCalledForSerachAndSelect = 1;
                frmadvsrc.bIsMultiple = bMultiple;

                //Correspondence
                if (bCorrespondence)
                { frmadvsrc.CallFromCorrespondence = 1; }
                frmadvsrc.FormBorderStyle = FormBorderStyle.FixedSingle;
                frmadvsrc.ShowDialog();
                if (frmadvsrc.coDs != null)
                {
                    roDs = frmadvsrc.coDs;
                }
                frmadvsrc.Dispose();
                iRet = 1;
                return iRet;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_Documents", "cInterfaceImpl", " WrenchENT");
                }
                catch
                {
                }
                return iRet;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Opens the task-name picker; oDsTask is replaced only when the picker reports bOk, and
        /// the method returns 1 either way, or -1 with the message on error.
        /// </summary>
        public int Get_TaskName(ref System.Data.DataSet oDsTask, ref string sErr)
        {
            int iRet = -1;
            try
            {
                frmTaskName frmTask = new frmTaskName(ref oTools, true);
                frmTask.ShowDialog();
                if (frmTask.bOk)
                {
                    oDsTask = frmTask.oDsTaskSearch;
                }
                iRet = 1;
                return iRet;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_TaskName", "WBSPublicTools", "Utilities");
                }
                catch
                {
                }
                return iRet;
            }
        }
        /// <summary>
        /// Adds the file at vsFilePath through Utilities.DocumentTools.Add_File and returns its id
        /// in riFileID; any result below 1 becomes -1 with rsErr and a log entry.
        /// </summary>
        public int Add_File(ref int riFileID, string vsFilePath, ref string rsErr, Shared.NucleusEnumerators.Document.DocumentType eDocType = (NucleusEnumerators.Document.DocumentType)(-1))
        {
            int iRetVal = -1;
            try
            {
                Utilities.DocumentTools oFileIndexes = new Utilities.DocumentTools(ref oTools);
                iRetVal = oFileIndexes.Add_File(ref riFileID, vsFilePath, ref rsErr, eDocType);
                if (iRetVal < 1)
                    throw new Exception(rsErr);
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_TaskName", "WBSPublicTools", "Utilities");
                }
                catch
                {
                }
            }
            return iRetVal;
        }
        /// <summary>
        /// Shows the comment dialog built with "Rejected", with the CP and remarks flags applied.
        /// On OK the trimmed comment is returned, a blank one replaced by the fixed default text,
        /// and 1; otherwise -1 with sComm unchanged.
        /// </summary>
        public int AddComments(ref string sComm, ref string sErr, bool bFromCP, bool bRemarks)
        {
            int iRet = -1;
            try
            {
                frmHoldingComment frmhldcmnt = new frmHoldingComment("Rejected", ref oTools);
                if (bFromCP)
                {
                    frmhldcmnt.bFromCP = true;
                }
                if (bRemarks)
                {
                    frmhldcmnt.bRemarks = true;
                }
                    frmhldcmnt.ShowDialog();
                    if (frmhldcmnt.btnoK)
                    {
                        sComm = frmhldcmnt.sComment;
                        sComm = sComm.Trim();
                        if (sComm == "")
                        {
                            sComm = "Acitivity completed";
                        }
                        iRet = 1;
                    }
                    else
                    {
                       return  iRet;
                    }
                return iRet;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddComments", "cInterfaceImpl", "WrenchENT");
                }
                catch { }
                return iRet;
            }
        }
        /// <summary>
        /// Creates a client-comment document for the document in the first row of oDsPassedDetails
        /// and links it to iDocumentID. The steps run in order: build the add template, look up the
        /// order number, choose the genealogy key, get the comment number and title from
        /// CLIENT_REF, create the comment document, read its details, register the association
        /// through the document gateway, prompt to send the document task, request file replication
        /// and send a notification. Returns 1 on completion, -1 on error with sErr, or an earlier
        /// non-success code.
        /// </summary>
        public int AddAssociatedDocument(ref DataSet oDsPassedDetails, int iDocumentID, int iOrderID, ref string sFilePath, ref string sErr)
        {

            int iRet = -1;
            int iSystemCodeGenoKey = 0;
            int iGenoKey = -1;
            int iParentGenokey = -1;
            int iDocRevNo = 0;
            int iCommentDocID = -1;
            int iassoMajorVer = 0;
            int iassoRev = 0;
            int iAssociatedType = 0;
            int iMDocId = 0;
            int iMRevNo = 0;
            int iMMajorVer = 0;
            int iviewFileID = -1;
            int iMRevChange = 0;
            int iMMajorVerChange = 0;
            int iRunId = 0;
            int iRouteId = 0;
            int iRouteSubId = 0;
            int iAssoDocID = 0;
            bool blSendDirect = false;
            string sDocNo = string.Empty;
            string sDocumentTitle = string.Empty;
            string sOrderNo = string.Empty;
            string sClientDocRev = string.Empty;
            string sClientDocNo = string.Empty;
            string sSheetNumber = "0";
            string eAssoPurpose = string.Empty;
            string sOriginalFilename = string.Empty;
            string[] rsSQL = new string[1];
            DataSet oDs = new DataSet();
            DataSet oDsDoc = new DataSet();
            DataSet oDsDocDetails = new DataSet();
            DataTable oDtAssos = new DataTable();
            DataSet oDsAsso = new DataSet();
            Nucleus_GateWay.cDocument oDocument;
            DataSet dsNucDoc = null;
            string sTstMsg = string.Empty;
            DataRow odr = null;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            Utilities.DocumentTools oUTool = new Utilities.DocumentTools(ref oTools);

            try
            {
                oDocTools = new DocumentTools(ref oTools);
                // The template supplies the table the new comment row is written into; a failure
                // without text returns its code quietly.
                iRet = oDocTools.CreateDocAssoAddTemplate(ref oDs, ref sErr);
                if (iRet != 1)
                {
                    if (sErr.ToString() != string.Empty)
                    {
                        throw new Exception(sErr);
                    }
                    return iRet;
                }

                // For the common comment folder id no order lookup runs, sOrderNo stays empty, and
                // ORDER_ID below is written as iSystemCodeGenoKey, which is 0.
                if (iOrderID != (int)CommonCorresMenus.ORDER_DETAILS.COMMENT_COMMON_FOLDER)
                {
                    rsSQL = new string[1];
                    rsSQL[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + iOrderID;
                    iRet = oTools.GetData(oTools.Native, rsSQL, ref oDsDoc, ref sErr);
                    if (iRet != 1)
                    {
                        return iRet;
                    }
                    sOrderNo = oDsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString();
                }


                Utilities.DocumentTools oCorrespondenceTools = new Utilities.DocumentTools(ref oTools);

                int.TryParse(oDsPassedDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                // A client-comment parent genealogy, when one is found (positive), replaces the
                // passed GENO_KEY on the new row.
                oCorrespondenceTools.GetClientCommentGenealogy(iGenoKey, ref iParentGenokey);

                oDs.Tables[0].Rows.Add();
                if (iParentGenokey > 0)
                {
                    oDs.Tables[0].Rows[0]["GENO_KEY"] = iParentGenokey;
                }
                else
                {
                    oDs.Tables[0].Rows[0]["GENO_KEY"] = iGenoKey;
                }
                oDs.Tables[0].Rows[0]["ORDER_ID"] = iOrderID != (int)CommonCorresMenus.ORDER_DETAILS.COMMENT_COMMON_FOLDER ? iOrderID : iSystemCodeGenoKey;
                oDs.Tables[0].Rows[0]["ORDER_NO"] = sOrderNo;
                if (oDsPassedDetails.Tables[0].Columns.Contains("CLIENT_REF")) oDs.Tables[0].Rows[0]["CLIENT_REF_NO"] = oDsPassedDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString();
                oDs.Tables[0].Rows[0]["PARENT_DOC_ID"] = oDsPassedDetails.Tables[0].Rows[0]["IDOC_ID"].ToString();
                oDs.Tables[0].Rows[0]["PARENT_DOC_NO"] = oDsPassedDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                // iDocRevNo goes from 0 to 1 and is written as ATTACHMENT_COUNT;
                // GetClientCommentDocNo below may change it through its ref argument.
                iDocRevNo++;
                oDs.Tables[0].Rows[0]["ATTACHMENT_COUNT"] = iDocRevNo;
                // Without a CLIENT_REF column no number or title is fetched, and the comment is
                // created with empty ASSO_DOC_NO and ASSO_DOC_DESC.
                if (oDsPassedDetails.Tables[0].Columns.Contains("CLIENT_REF"))
                {
                    iRet = oUTool.GetClientCommentDocNo(oDsPassedDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString(), sOrderNo, ref iDocRevNo, ref sClientDocNo, ref sDocumentTitle, ref sErr);
                    if (iRet != 1)
                    {
                        if (sErr.ToString() != string.Empty)
                        {
                            throw new Exception(sErr);
                        }
                        return iRet;
                    }
                }
                oDs.Tables[0].Rows[0]["ASSO_DOC_NO"] = sClientDocNo;
                oDs.Tables[0].Rows[0]["ASSO_DOC_DESC"] = sDocumentTitle;
                oDs.Tables[0].Rows[0]["ASSOCATION_TYPE"] = (int)NucleusEnumerators.s_Document.ASSOCIATION_TYPE.eCLIENT_COMMENT;
                oDocTools.PromptToSend = 0;
                oDocTools = new DocumentTools(ref oTools);
                iRet = oDocTools.Addin_Doc_Asso(oDs, ref iCommentDocID, ref sErr);

                // Both SUCCESS and RevMajorMinorNotConfigured count as created; any other code
                // fails, with an exception when it carries text.
                if (iRet != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && iRet != (int)(CEnum.CAStatus.RevMajorMinorNotConfigured))
                {
                    if (sErr.ToString() != string.Empty)
                    {
                        throw new Exception(sErr);
                    }
                    return iRet;
                }
                // A non-positive comment id skips the linking steps, and the method still returns
                // 1.
                if (iCommentDocID > 0)
                {
                    oDocTools = new DocumentTools(ref oTools);
                    iRet = oDocTools.Get_DocumentDetails(iCommentDocID, ref oDsDocDetails, ref sErr);
                    if (iRet != 1)
                    {
                        throw new Exception(sErr);
                    }
                    if (oDsDocDetails.Tables[0].Rows.Count > 0)
                    {
                        iAssoDocID = Convert.ToInt32(oDsDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString());
                        iAssociatedType = (int)NucleusEnumerators.s_Document.ASSOCIATION_TYPE.eCLIENT_COMMENT;
                        // Null SHEET_NO, VERSION_NO and INT_REV_NO default to "0", 0 and 0.
                        sSheetNumber = oDsDocDetails.Tables[0].Rows[0]["SHEET_NO"] == DBNull.Value ? "0" : oDsDocDetails.Tables[0].Rows[0]["SHEET_NO"].ToString();
                        iassoMajorVer = (oDsDocDetails.Tables[0].Rows[0]["VERSION_NO"] == DBNull.Value ? 0 : Convert.ToInt32(oDsDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString()));
                        iassoRev = (oDsDocDetails.Tables[0].Rows[0]["INT_REV_NO"] == DBNull.Value ? 0 : Convert.ToInt32(oDsDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString()));
                        iMDocId = iDocumentID;
                        // iMRevChange and iMMajorVerChange stay 0 throughout, so the main
                        // document's revision is written as 0.
                        iMRevNo = iMRevChange;
                        iMMajorVer = iMMajorVerChange;
                        sOriginalFilename = oDsDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        iviewFileID = Convert.ToInt32(oDsDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString());
                        oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                        if (oDocument.GetSchemaAddAssoDocument(ref dsNucDoc, ref sTstMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sTstMsg);
                        }

                        // Both input rows use PROCESS_ID 1; the attachment row takes its share
                        // type from GetDefaultCommentShareType for the client-comment type.
                        odr = dsNucDoc.Tables["INPUT_MAIN"].NewRow();
                        odr["PROCESS_ID"] = 1;
                        odr["MAIN_DOC_ID"] = iMDocId;
                        odr["MAIN_DOC_REV_NO"] = iMRevNo;
                        dsNucDoc.Tables["INPUT_MAIN"].Rows.Add(odr);
                        dsNucDoc.AcceptChanges();

                        odr = dsNucDoc.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                        odr["PROCESS_ID"] = 1;
                        odr["ASSO_TYPE"] = iAssociatedType;
                        odr["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssociatedType);
                        odr["FILE_NAME"] = sOriginalFilename;
                        odr["FILE_ID"] = iviewFileID;
                        odr["DESCRIPTION"] = oDsDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                        odr["ASSO_PURPOSE"] = eAssoPurpose;
                        odr["RUN_ID"] = iRunId;
                        odr["ROUTING_ID"] = iRouteId;
                        odr["ROUTING_SUB_ID"] = iRouteSubId;
                        dsNucDoc.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(odr);
                        dsNucDoc.AcceptChanges();

                        // sFilePath returns the comment document's SOURCE_LOCATION and is set
                        // before the gateway call, so it is filled even when that call fails.
                        sFilePath = oDsDocDetails.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString();
                        if (oDocument.AddAssoDocument(ref dsNucDoc, ref sTstMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sTstMsg);
                        }

                        oDsAsso = new DataSet();
                        oDtAssos.Columns.Add("DESCRIPTION", typeof(String));
                        oDtAssos.Columns.Add("DOC_ID_ASSO", typeof(int));
                        oDtAssos.Columns.Add("ASSOCIATION_TYPE", typeof(int));
                        oDtAssos.Columns.Add("ORIGINAL_F_NAME", typeof(String));
                        oDtAssos.Columns.Add("ASSOC_PURPOSE", typeof(String));
                        oDtAssos.Columns.Add("LINK_OBJECT_INT_REV_NO", typeof(String));
                        oDtAssos.AcceptChanges();

                        DataRow dr = oDtAssos.NewRow();
                        dr["DESCRIPTION"] = oDsDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"];
                        dr["DOC_ID_ASSO"] = iAssoDocID;
                        dr["ASSOCIATION_TYPE"] = iAssociatedType;
                        dr["ORIGINAL_F_NAME"] = oDsDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                        dr["ASSOC_PURPOSE"] = DBNull.Value;
                        dr["LINK_OBJECT_INT_REV_NO"] = oDsDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                        oDtAssos.Rows.Add(dr);
                        oDtAssos.AcceptChanges();
                        oDsAsso.Tables.Add(oDtAssos);
                        oDsAsso.AcceptChanges();
                        oDocTools.PromptAndSentDocTask(iDocumentID, true, ref sErr);

                        FileManager.FileManager oFileMgr = new FileManager.FileManager(ref this.oTools);
                        string sReplicationErr = string.Empty;
                        string sOldAssocFileType = string.Empty;
                        // A -1 from the replication request returns -1 at once, skipping the
                        // notification.
                        iRet = oFileMgr.CheckAndRaiseReplicationRequest(iMDocId, iviewFileID, true, false, sOldAssocFileType, -1, ref sReplicationErr);
                        if (iRet == -1)
                        {
                            return iRet;
                        }

                        // blSendDirect stays false, so the client-comment notification is sent,
                        // for iDocumentID only.
                        if (blSendDirect == false)
                        {
                            Workflow.cWorkFlow WorkFlow = new Workflow.cWorkFlow(ref this.oTools);
                            DataTable objRefdtLinkedobjs = new DataTable();
                            objRefdtLinkedobjs.Columns.Add("OBJECT_ID", typeof(int));
                            DataRow drNew = objRefdtLinkedobjs.NewRow();
                            drNew["OBJECT_ID"] = iDocumentID;
                            objRefdtLinkedobjs.Rows.Add(drNew);
                            objRefdtLinkedobjs.AcceptChanges();
                            iRet = WorkFlow.SendClientCommNotification((int)NucleusEnumerators.Nucleus_Routing.ROUTE_TYPE.NOTIFY, true, objRefdtLinkedobjs, ref sErr);
                            WorkFlow = null;
                            objRefdtLinkedobjs = null;
                            drNew = null;
                        }
                    }

                    if (oDsDocDetails == null || oDsDocDetails.Tables.Count == 0 || oDsDocDetails.Tables[0].Rows.Count == 0)
                    {
                        iDocRevNo--;
                    }
                }
                else
                {
                    iDocRevNo--;
                }
                iRet = 1;
                return iRet;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cInterfaceImpl", "WrenchENT");
                }
                catch { }
                return iRet;
            }
        }
        /// <summary>
        /// With oTools.IntegrateWrenchDrive not equal to 1 nothing is done and 1 is returned.
        /// Otherwise the security-flag call's eERROR and eFAILED results become exceptions, which
        /// are logged and returned as -1.
        /// </summary>
        public int CreateWrenchDriveSecurityFlag(int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iOrder_id, Shared.NucleusEnumerators.Utilities.WrenchDriveSecurityOperation oOperation, string sLoginName, string sRemark)
        {
            FunctionReturn oFunctionReturn = null;
            int iReturn = -1;
            try
            {
                if (oTools.IntegrateWrenchDrive == 1)
                {
                    WrenchDrive.WrenchDrive ows_WrenchDrive = new WrenchDrive.WrenchDrive(ref oTools);
                    oFunctionReturn = ows_WrenchDrive.CreateWrenchDriveSecurityFlag(iObjectId, oObjectType, iOrder_id, oOperation, sLoginName, sRemark);
                    if (oFunctionReturn.FunctionResult == FunctionReturn.Result.eERROR)
                        throw new Exception(oFunctionReturn.Message);
                    else if (oFunctionReturn.FunctionResult == FunctionReturn.Result.eFAILED)
                        throw new ApplicationException(oFunctionReturn.Message);
                }
                iReturn = 1;
            }
            catch (Exception ex)
            {
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateWrenchDriveSecurityFlag", "cInterfaceImpl", "WrenchENT");
                }
                catch
                {
                }
            }
            return iReturn;
        }
        /// <summary>
        /// A CReturn FAIL code becomes 0 with the message, any other negative code -1 with the
        /// message, and every other code 1.
        /// </summary>
        public int PromptToCacheStampingWFStageDetails(ref int iStages, ref string sErr)
        {
            int iRet = -1;
            Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
            try
            {
                iRet = oUtil.PromptToCacheStampingWFStageDetails(ref iStages, ref sErr);
                if (iRet == (int)CReturn.RETRUNCODE.FAIL)
                    throw new ApplicationException(sErr);
                else if (iRet < 0)
                    throw new Exception(sErr);
                iRet = 1;
            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            return iRet;
        }
        /// <summary>
        /// Opens a new correspondence dialog for a folder and genealogy. A positive iOrderID also
        /// sets the order id and number and forces bOrderFromPFExist true; only the first entry of
        /// scFileList is passed as the file path. Errors are swallowed.
        /// </summary>
        public void ShowNewCorrespondence(int iFolderID, int iGenoKey, int iCallingFromExplore, bool bGenoFromPFExist, int iOrderID, string sOrderNo, bool bOrderFromPFExist, int CallingFromWorksspace, StringCollection scFileList = null)
        {
            try
            {
                Correspondence.frmNewCorrespondence oNewCorrespondence = new Correspondence.frmNewCorrespondence(ref oTools);
                oNewCorrespondence.FolderID = iFolderID;
                oNewCorrespondence.DocGenKey = iGenoKey;
                oNewCorrespondence.CallingFromExplore = iCallingFromExplore;
                oNewCorrespondence.bGenoFromPFExist = bGenoFromPFExist;
                if (iOrderID > 0)
                {
                    oNewCorrespondence.OrderID = iOrderID;
                    oNewCorrespondence.OrderNo = sOrderNo;
                    oNewCorrespondence.bOrderFromPFExist = true;

                }
                oNewCorrespondence.CallingFromWorksspace = CallingFromWorksspace;
                if (scFileList != null && scFileList.Count > 0)
                {
                    oNewCorrespondence.FilePath = scFileList[0];
                }
                oNewCorrespondence.ShowDialog();
            }
            catch { }
        }
        public void WBSGenerateTemplate(ref Tools roTools, int iWBSId, ref bool bChooseCols, ref bool bOk,
             ref bool bBasic, ref DataSet oDsTemplateFields)
        {
            try
            {
            }
            catch { }
        }
        /// <summary>
        /// Any text left in sErr after the tool call counts as failure; the catch writes the
        /// exception message back into sErr, so the caller only sees the text. A null sErr makes
        /// the Length check throw, and the catch then stores that exception's message.
        /// </summary>
        public void ReferenceDocumentOperations(ref DataSet oDsRefDtls, int eOperations, ref string sErr, bool bReferenceDocOperation = true)
        {
            try
            {
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                oDocTool.ReferenceDocumentOperations(ref oDsRefDtls, eOperations, ref sErr, bReferenceDocOperation);
                if(sErr.Length>0)
                    throw new Exception(sErr);
                
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
        }
        /// <summary>
        /// Any exception while checking, IOException or not, is reported as the file being in use
        /// (true).
        /// </summary>
        public bool FileInUse(string path)
        {
            bool bRetVal = false;
            try
            {
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                bRetVal = oDocumentTools.FileInUse(path);
            }
            catch (IOException)
            {
                bRetVal = true;
            }
            catch (Exception)
            {
                bRetVal = true;
            }
            return bRetVal;
        }
        /// <summary>
        /// Shows the copy-completed dialog, listing the bulk rows when oDsBulkCopyOut is given and
        /// the single target path otherwise. Errors are rethrown as a new Exception holding only
        /// the message, so the caller gets neither the original type nor its stack trace.
        /// </summary>
        public void showCopyCompleted(int iCopyOut, string sTargetPath, bool isCalledForGenerateTempalate = false, DataSet oDsBulkCopyOut = null)
        {
            try
            {
                if (oDsBulkCopyOut != null)
                {
                    frmCopyComplete CopyComplete = new frmCopyComplete(ref oTools, iCopyOut, oDsBulkCopyOut, sTargetPath);
                    CopyComplete.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    CopyComplete.ShowDialog();
                    
                }
                else
                {
                    frmCopyComplete CopyComplete = new frmCopyComplete(ref oTools, iCopyOut, sTargetPath);
                    CopyComplete.bCalledForGenerateTemplate = isCalledForGenerateTempalate;
                    CopyComplete.ShowDialog();
                }
                 
                 
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

}
