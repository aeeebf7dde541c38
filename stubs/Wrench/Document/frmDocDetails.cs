// Stand-in for the Wrench Enterprise client's Document.frmDocDetails: a plain window showing the document
// id and revision it was opened with.
using Shared;

namespace Document
{
    public class frmDocDetails : WrenchWindow
    {
        public int DocumentID { get; set; }
        public int RevisionNo { get; set; }

        public frmDocDetails(ref Tools roTools) : base(ref roTools, "Document Details")
        {
        }

        public frmDocDetails(ref Tools roTools, int iDocID, int iRevisionNo) : base(ref roTools, "Document Details")
        {
            DocumentID = iDocID;
            RevisionNo = iRevisionNo;
            ShowIds("Document ID", iDocID, "Revision", iRevisionNo);
        }
    }
}
