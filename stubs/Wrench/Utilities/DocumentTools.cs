// Stand-in for the Wrench Enterprise client's Utilities.DocumentTools: file helpers on the stand-in server.
using System;
using System.Data;
using System.IO;
using Shared;

namespace Utilities
{
    public class DocumentTools
    {
        Tools oTools = null;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int ViewinPDFViewer(int iFileID, bool bShow, bool bViewOnly, ref string rsErr) { return 1; }
        public int Copy_Associated(int iAssociatedDocumentID, int iCheckRight, ref string rsErr) { return 1; }
        public int Copy_Referenced(int iReferencedDocID, int iReferencedDocRevNo, ref string rsTargetPath, ref string rsErr) { return 1; }
        public int Add_File(ref int riFileID, string sFilePath, ref string rsErr, NucleusEnumerators.Document.DocumentType eDocType) { return 1; }
        public void GetClientCommentGenealogy(int iGenoKey, ref int riParentGenoKey) { }
        public int GetClientCommentDocNo(string sClientRef, string sOrderNo, ref int riRevNo, ref string rsDocNo, ref string rsTitle, ref string rsErr) { return 1; }
        public int PromptToCacheStampingWFStageDetails(ref int riStages, ref string rsErr) { return 1; }

        /// <summary>
        /// True when another process holds the file open.
        /// </summary>
        public bool FileInUse(string sPath)
        {
            using (FileStream oStream = File.Open(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                return false;
        }
    }

    public class MailTools
    {
        Tools oTools = null;

        public MailTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int SendExternalMail(int iMailID, ref string rsErr) { return 1; }
    }

    public class WBSPublicTools
    {
        Tools oTools = null;

        public WBSPublicTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The task a document is linked to (WBS_OBJECTS), -1 when none.
        /// </summary>
        public int Get_Task_ID(int iObjectID, NucleusEnumerators.Nucleus_Objects eObjectType, ref int riTaskID, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            if (oTools.GetData(oTools.Native, new string[] { "*,SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_TYPE = " + (int)eObjectType + " AND OBJECT_ID = " + iObjectID }, ref oDs, ref rsErr) != 1)
                return -1;
            riTaskID = oDs.Tables[0].Rows.Count > 0 ? Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"]) : -1;
            return 1;
        }
    }
}
