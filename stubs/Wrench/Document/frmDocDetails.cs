// Stand-in for the Wrench Enterprise client's Document.frmDocDetails: a plain window showing the document
// id and revision it was opened with.
using System.Data;
using Shared;

namespace Document
{
    public class frmDocDetails : WrenchWindow
    {
        int iDocumentID = 0;
        public int DocumentID { get { return iDocumentID; } set { iDocumentID = value; ShowIds("Document ID", value, "Revision", RevisionNo); } }
        public int RevisionNo { get; private set; }
        public bool CallForWfDetals { get; set; }
        public bool bCalledFromOutlook { get; set; }
        public int WS_CalledFromWorkspace { get; set; }
        public int WS_IsCalledFromRoutedDocument { get; set; }
        public DataSet WS_WorkSpaceDetails { get; set; }
        public bool CanUpdateStatus { get; set; }
        public bool bExpandGroup { get; set; }
        public int iGroupToExpand { get; set; }
        public bool showDocumentAttachments { get; set; }

        public frmDocDetails(ref Tools roTools) : base(ref roTools, "Document Details")
        {
        }

        public frmDocDetails(ref Tools roTools, int iDocID, int iRevisionNo) : base(ref roTools, "Document Details")
        {
            RevisionNo = iRevisionNo;
            DocumentID = iDocID;
        }

        /// <summary>
        /// Shows the size of the document's stored file.
        /// </summary>
        public void ShowFileSize(int iFileID)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, new string[] { "*,SELECT FILE_SIZE FROM FILE_INDEX WHERE FILE_ID = " + iFileID }, ref oDs, ref sErr) == 1 && oDs.Tables[0].Rows.Count > 0)
                ShowIds("File ID", iFileID, "File size", oDs.Tables[0].Rows[0]["FILE_SIZE"]);
        }

        public void AddComment(int iComment, int iDocID) { }
    }
}
