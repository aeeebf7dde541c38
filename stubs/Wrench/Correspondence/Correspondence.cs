// Stand-in for the Wrench Enterprise client's Correspondence: the new-correspondence window (plain) and
// its menu constants.
using System.Data;
using Shared;

namespace Correspondence
{
    public class frmNewCorrespondence : WrenchWindow
    {
        int iDocumentID = 0;
        public int DocumentID { get { return iDocumentID; } set { iDocumentID = value; ShowIds("Document ID", value); } }
        public DataSet ODsRef { get; set; }
        public int DocGenKey { get; set; }
        public int FolderID { get; set; }
        public int CallingFromExplore { get; set; }
        public bool bGenoFromPFExist { get; set; }
        public int OrderID { get; set; }
        public string OrderNo { get; set; }
        public bool bOrderFromPFExist { get; set; }
        public int CallingFromWorksspace { get; set; }
        public string FilePath { get; set; }

        public frmNewCorrespondence(ref Tools roTools) : base(ref roTools, "New Correspondence")
        {
        }
    }

    public class CommonCorresMenus
    {
        public enum ORDER_DETAILS
        {
            COMMENT_COMMON_FOLDER = -2
        }
    }
}
