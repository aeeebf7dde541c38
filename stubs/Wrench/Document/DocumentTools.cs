// Stand-in for the Wrench Enterprise client's Document.DocumentTools: document operations on the stand-in
// server. Look-ups and check-in/out read and write its database; operations that only act in the client
// return their success code.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public class DocumentTools
    {
        public enum ReferenceAddType { Reference = 0 }

        public struct DocumentTaskRevsionData
        {
            public DocumentTaskRevsionData(int iRevisionNo, int iMajorNumber, int iMinorNumber, string sUserRevisionNumber)
            {
            }
        }

        Tools oTools = null;

        public bool bCalledFromOutlookPlugin { get; set; }
        public bool bIsIncoming { get; set; }

        /// <summary>
        /// The file of the document AssignDocumentProperties added: CLIENT_FILE_PATH, GENO_KEY, FILE_ID, ORIGINAL_F_NAME.
        /// </summary>
        public DataSet oDsFileCopy { get; private set; }
        public bool bCheckOutCancelled { get; set; }
        public bool bReplaceCancelled { get; set; }
        public int PromptToSend { get; set; }

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        #region Server look-ups

        public int IsDocumentExists(int iDocID, ref bool rbExists, ref string rsErr)
        {
            try
            {
                rbExists = oTools.Query("SELECT IDOC_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocID, ref rsErr).Rows.Count > 0;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int Get_DocumentDetails(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                roDs.Tables.Add(oTools.Query("SELECT DI.*, FI.ORIGINAL_F_NAME, FI.VAULT_PATH, FI.SOURCE_LOCATION FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocID, ref rsErr).Copy());
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDetails, ref int riRet, ref string rsErr)
        {
            List<string> lIds = new List<string>();
            foreach (DataRow oRow in oDsInput.Tables[0].Rows)
                lIds.Add(Convert.ToInt32(oRow["IDOC_ID"]).ToString());
            try
            {
                roDsDetails = new DataSet();
                roDsDetails.Tables.Add(oTools.Query("SELECT DI.*, FI.ORIGINAL_F_NAME FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID IN (" + string.Join(",", lIds) + ")", ref rsErr).Copy());
                riRet = 1;
            }
            catch (Exception ex) { rsErr = ex.Message; riRet = -1; }
            return riRet;
        }

        public int GetDocStatus(int iDocID, ref string rsErr)
        {
            try
            {
                DataTable oTable = oTools.Query("SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = " + iDocID, ref rsErr);
                if (oTable.Rows.Count == 0)
                    throw new Exception("Document " + iDocID + " does not exist.");
                return Convert.ToInt32(oTable.Rows[0]["DOC_STATUS"]);
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int IsDocLinkedToOtherTransmittal(int iDocID, ref string rsErr)
        {
            try
            {
                return oTools.Query("SELECT TRANS_ID FROM TRANS_DOC_DET WHERE IDOC_ID = " + iDocID, ref rsErr).Rows.Count > 0 ? 1 : 0;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public bool IsDocLinkedToOtherObjects(int iDocID, ref string rsErr)
        {
            return oTools.Query("SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID = " + iDocID, ref rsErr).Rows.Count > 0;
        }

        /// <summary>
        /// 1 when the login may add documents (USER_MSTR holds it), 0 when not, -1 on error.
        /// </summary>
        public int CheckCurrentUserHaveaddpermissionInanyOfGenealogy(string sLoginName, bool bCheckAll, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                return oTools.Query("SELECT LOGIN_NAME FROM USER_MSTR WHERE LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "'", ref rsErr).Rows.Count > 0 ? 1 : 0;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        #endregion

        #region Adding documents

        /// <summary>
        /// Adds the file as a document under the genealogy: its stored file (FILE_INDEX), the document (DOC_INFO,
        /// numbered from its id after the genealogy's level code, or sDocNo) and, from the Outlook plug-in, its
        /// correspondence (DOC_CORRESPONDENCE, incoming 0 / outgoing 1). Gives the id; rsErr is empty on success.
        /// </summary>
        public int AssignDocumentProperties(int iGenoKey, ref int riDocID, string sDocNo, string sFilePath, Enumerators.AddFileType eFileType, DataSet oDsOutput, out string rsErr)
        {
            rsErr = string.Empty;
            try
            {
                DataTable oGenealogy = oTools.Query("SELECT LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY = " + iGenoKey, ref rsErr);
                if (oGenealogy.Rows.Count == 0)
                    throw new Exception("Genealogy " + iGenoKey + " does not exist.");
                string sName = Path.GetFileName(sFilePath);
                int iFileID = Convert.ToInt32(oTools.Query("INSERT INTO FILE_INDEX (ORIGINAL_F_NAME, FILE_SIZE, SOURCE_LOCATION) VALUES (N'" + oTools.CompileSQL(sName) + "', " + new FileInfo(sFilePath).Length + ", N'" + oTools.CompileSQL(sFilePath) + "'); SELECT last_insert_rowid()", ref rsErr).Rows[0][0]);
                string sVaultPath = iFileID + "_" + sName;
                File.Copy(sFilePath, Path.Combine(oTools.FileStorePath, sVaultPath), true);
                oTools.Query("UPDATE FILE_INDEX SET VAULT_PATH = N'" + oTools.CompileSQL(sVaultPath) + "' WHERE FILE_ID = " + iFileID, ref rsErr);
                riDocID = Convert.ToInt32(oTools.Query("INSERT INTO DOC_INFO (DOC_DESCRIPTION, GENO_KEY, FILE_ID, FILE_TYPE, SHEET_NO, CREATED_BY, CREATED_ON) VALUES (N'"
                    + oTools.CompileSQL(Path.GetFileNameWithoutExtension(sFilePath)) + "', " + iGenoKey + ", " + iFileID + ", N'" + oTools.CompileSQL(Path.GetExtension(sFilePath)) + "', 1, N'"
                    + oTools.CompileSQL(oTools.LoginName) + "', GETDATE()); SELECT last_insert_rowid()", ref rsErr).Rows[0][0]);
                string sNumber = string.IsNullOrEmpty(sDocNo) ? oGenealogy.Rows[0]["LEVEL_CODE"] + "-" + riDocID.ToString("0000") : sDocNo;
                oTools.Query("UPDATE DOC_INFO SET DOC_NO = N'" + oTools.CompileSQL(sNumber) + "' WHERE IDOC_ID = " + riDocID, ref rsErr);
                if (bCalledFromOutlookPlugin)
                    oTools.Query("INSERT INTO DOC_CORRESPONDENCE (IDOC_ID, MAIL_DIRECTION) VALUES (" + riDocID + ", " + (bIsIncoming ? 0 : 1) + ")", ref rsErr);
                oDsFileCopy = new DataSet();
                DataTable oFile = oDsFileCopy.Tables.Add("FILE");
                foreach (string sColumn in new string[] { "CLIENT_FILE_PATH", "GENO_KEY", "FILE_ID", "ORIGINAL_F_NAME" })
                    oFile.Columns.Add(sColumn);
                oFile.Rows.Add(sFilePath, iGenoKey, iFileID, sName);
                rsErr = string.Empty;
                return riDocID;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        #endregion

        #region Check-in and check-out

        /// <summary>
        /// Checks the document out to the current user, or back in when that user has it out.
        /// </summary>
        public int Check_In_Out(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oTable = oTools.Query("SELECT IFNULL(COUT_BY,'') AS COUT_BY FROM DOC_INFO WHERE IDOC_ID = " + iDocID, ref rsErr);
                if (oTable.Rows.Count == 0)
                    throw new Exception("Document " + iDocID + " does not exist.");
                string sOutBy = oTable.Rows[0]["COUT_BY"].ToString();
                if (sOutBy.Length == 0)
                    return Checkout(iDocID, ref roDs, ref rsErr);
                if (!sOutBy.Equals(oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                    throw new Exception("The document is checked out by " + sOutBy + ".");
                oTools.Query("UPDATE DOC_INFO SET COUT_BY = NULL, COUT_ON = NULL WHERE IDOC_ID = " + iDocID, ref rsErr);
                return Get_DocumentDetails(iDocID, ref roDs, ref rsErr);
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int Checkout(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                bCheckOutCancelled = false;
                oTools.Query("UPDATE DOC_INFO SET COUT_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "', COUT_ON = GETDATE() WHERE IDOC_ID = " + iDocID, ref rsErr);
                return Get_DocumentDetails(iDocID, ref roDs, ref rsErr);
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public void MultipleCheckIn(ref List<int> rlDocIds, ref string rsErr)
        {
            foreach (int iDocID in rlDocIds)
                oTools.Query("UPDATE DOC_INFO SET COUT_BY = NULL, COUT_ON = NULL WHERE IDOC_ID = " + iDocID + " AND COUT_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "'", ref rsErr);
        }

        /// <summary>
        /// 1 when no earlier file transport of the document is pending.
        /// </summary>
        public int HandlePrevFileTransportStatus(int iDocID, DataSet oDsDocDetails, Enumerators.FileOperationType eOperation, ref string rsErr) { return 1; }

        #endregion

        #region Links

        /// <summary>
        /// Removes the cross-reference link from the parent document to the child.
        /// </summary>
        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            try
            {
                oTools.Query("DELETE FROM DOC_INFO_LINKS WHERE IDOC_ID = " + iParentId + " AND CHILD_IDOC_ID = " + iChildId, ref rsErr);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        #endregion

        #region Operations of the client (they report their success)

        public int Add(int iOrderID, ref int riDocID, ref int riWorkflowStarted, bool bIsCorrespondence, ref DataSet roDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string rsGroupCaption, int iMailDirection, int iGenoKey, ref int riMailID, int iParentDocID, string sDocNo, ref string rsErr) { return 1; }
        public int Add_InWBS(int iTaskID, int iTaskRevNo, int iOrderID, ref int riDocID, DocumentTaskRevsionData oRevisionData, bool bIsCorrespondence, int iPreventWF, ref DataSet roDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string rsGroupCaption, int iMailDirection, int iGenoKey, ref int riMailID, int iParentDocID, string sDocNo, ref string rsErr) { return 1; }
        public int Add_InWBS(int iTaskID, int iOrderID, ref int riDocID, Enumerators.DocumentTaskRevsionData oRevisionData, int iSelectedIndex, int iGeno, string sDocumentNo, string sClientDocNo, string sVendorDocNo, string sSheetNumber, bool bIsCorrespondence, int iPreventWF, string sFilePath, ref string rsErr) { return 1; }
        public int AddCorrespondenceLevel(int iOrderid, ref int riDocID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iMailDirection, int iGenoKey, ref int riMailID, int iParentId, string sDocNo, ref string rsErr) { return 1; }
        public int AddExisitingCorrespondenceReply(string sDocID, ref string rsErr, DataSet oDsCorrId) { return 1; }
        public int AddExisitingCorrespondenceReply(int iDocID, int iMailID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObjectType, int iObjectID, ref DataSet roDsReply, ref string rsErr) { return 1; }
        public int AddCorrespondenceReply(int iDocID, int iMailID, int iParentMailId, int iGroupMailId, string sGroupCaption, int iObjectType, int iObjectID, int iObjRevNo, ref string rsErr) { return 1; }
        public int Get_Documents(ref DataSet roDs, ref string rsErr, bool bAllowMultiSelection) { return 1; }
        public void Get_Documents(bool bIsCalledFromTimesheet, string sOrderNumber, ref DataSet roDs, ref string rsErr) { }
        public int GetRestrictedFileTypes(ref DataSet roDs, int iObjectId, NucleusEnumerators.Document.Objects eObjectType, NucleusEnumerators.Document.ObjectSubType eSubType, ref string rsErr) { return 1; }
        public int ValidateReleaseTransDocs(ref DataTable roDt, ref string rsErr) { return 1; }
        public int ViewAssociatedDocument(int iDocID, int iAssociatedID, int iAssociatedType, bool bCalledForOldRev, ref string rsErr) { return 1; }
        public int ShowAssoDetails(int iDocID, int iAssociatedType, ref string rsErr) { return 1; }
        public int Show(int iDocID, ref string rsErr) { return 1; }
        public int Show(int iDocID, DataSet oDsWorkspace, bool bCallFromTask, ref string rsErr) { return 1; }
        public int Show(int iDocID, ref int riMoveUpDownStatus, ref string rsErr) { return 1; }
        public int View(int iDocID, ref string rsErr) { return 1; }
        public int View(int iDocID, int iRevisionNo, ref string rsErr) { return 1; }
        public void CancelCommentingOrReview(List<int> lDocIds) { }
        public int RemoveAssoicatedDocument(int iDocID, int iAssociatedID, int iAssociatedType, ref string rsErr) { return 1; }
        public int RemoveReferencedDocument(int iReferencedDocID, int iReferencedDocRevNo, int iDocID, int iDocRevNo, ref string rsErr) { return 1; }
        public int Copy(int iDocID, ref string rsErr) { return 1; }
        public int CopyOutWorkspace(int iDocID, int iCategory, ref string rsErr) { return 1; }
        public int OpenSaveDocuments(int iFileId, string sTargetPath, int iObjId, int iAssoType, ref string rsSourcePath, ref string rsErr, Panel oPanel) { return 1; }
        public int AssignWorkflow(int iDocID, bool bShowUI, ref string rsErr) { return 1; }
        public int GetDocumentWorkspaceData(int iDocID, ref DataSet roDs, ref string rsErr) { return 1; }
        public int GetDocumentWorkspaceData(ref DataSet roDs, ref string rsErr, ref string rsFields, ref string rsJoins, int iMode, bool bCount, ref string rsWhere, ref string[] rsaOrderBy, string sExtra) { return 1; }
        public int Replace_Doc(int iDocID, ref DataSet roDs, ref string rsErr) { bReplaceCancelled = false; return 1; }
        public int PromptAndSentDocTask(int iDocID, bool bPrompt, ref string rsErr) { return 1; }
        public int AddAssociatedDocument(int iDocID, int iAssoType, DataSet oDsAssoSchema, ref string rsErr) { return 1; }
        public void GetAssociatedSchema(ref DataSet roDs, ref string rsErr) { }
        public int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewerSettings eSetting, ref string rsPath, ref DataSet roDsErr, ref string rsErr) { return 1; }
        public int PreviewAssoDocument(int iAssociatedDocumentID, Enumerators.ControlSettings.ViewerSettings eSetting, ref string rsTargetPath, ref string rsErr) { return 1; }
        public int BulkAttachAssociatedDoc(DataTable oDtObjects, string sObjectType, int iLoadFrom, int iAssoType, ref string rsErr) { return 1; }
        public int AddReference(DataSet oDsDocSelected, ReferenceAddType eType, ref bool rbReferenceAdded, ref string rsErr) { rbReferenceAdded = true; return 1; }
        public void ReferenceDocumentOperations(ref DataSet roDsRefDetails, int iOperation, ref string rsErr, bool bReferenceDocOperation) { }
        public int ViewSpecter(int iDocID, int iRev, ref string rsErr) { return 1; }

        #endregion

        #region Associated documents

        /// <summary>
        /// The input of Addin_Doc_Asso: the associated document to add and the document it belongs to.
        /// </summary>
        public int CreateDocAssoAddTemplate(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            DataTable oTemplate = roDs.Tables.Add("DOC_ASSO");
            foreach (string sColumn in new string[] { "GENO_KEY", "ORDER_ID", "ORDER_NO", "CLIENT_REF_NO", "PARENT_DOC_ID", "PARENT_DOC_NO", "ATTACHMENT_COUNT", "ASSO_DOC_NO", "ASSO_DOC_DESC", "ASSOCATION_TYPE" })
                oTemplate.Columns.Add(sColumn);
            return 1;
        }

        /// <summary>
        /// Adds the associated document through the add window, under the template's genealogy; gives its id.
        /// </summary>
        public int Addin_Doc_Asso(DataSet oDs, ref int riDocID, ref string rsErr)
        {
            DataRow oRow = oDs.Tables[0].Rows[0];
            using (frmAddDocument oAdd = new frmAddDocument(ref oTools))
            {
                oAdd.DocGenKey = Convert.ToInt32(oRow["GENO_KEY"]);
                oAdd.ParentDocId = Convert.ToInt32(oRow["PARENT_DOC_ID"]);
                oAdd.ShowDialog();
                if (oTools.DOC_OPERATION != "SUCCESS")
                    return -1;
                riDocID = oAdd.DocumentID;
            }
            return (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        #endregion
    }
}
