// Stand-in for the Wrench Enterprise client's document windows: plain windows showing the ids they were
// opened with and giving back what the user enters or picks.
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public class frmDocGenealogy : WrenchWindow
    {
        public string sGeno { get; set; }
        public string sDocLevels { get; set; }

        public frmDocGenealogy(ref Tools roTools, ref string rsGenoKey, ref string rsDocLevels) : base(ref roTools, "Document Genealogy")
        {
            sGeno = rsGenoKey;
            sDocLevels = rsDocLevels;
            ShowIds("Genealogy", rsGenoKey);
        }
    }

    public class frmDocumentNumberGeneration : WrenchWindow
    {
        public bool bIsFromDefaultproperties { get; set; }

        public frmDocumentNumberGeneration(ref Tools roTools, ref DataSet roDsNumberOptions) : base(ref roTools, "Document Numbering")
        {
        }
    }

    public class frmConsolidatedComment : WrenchWindow
    {
        int iDocID = 0;
        public int DocID { get { return iDocID; } set { iDocID = value; ShowIds("Document ID", value); } }
        public int iDocRevNo { get; set; }

        public frmConsolidatedComment(ref Tools roTools) : base(ref roTools, "Consolidated Comments")
        {
        }
    }

    public class frmAddAssoicated : WrenchWindow
    {
        public frmAddAssoicated(int iLinkObjectId, int iAssoDocID, string sLCSRevNo, string sUserRevNo, int iAssoVerNo, bool bReplace, ref Tools roTools) : base(ref roTools, "Associated Document")
        {
            ShowIds("Document ID", iLinkObjectId, "Associated document ID", iAssoDocID);
        }
    }

    public class frmAssoVersionHistory : WrenchWindow
    {
        public frmAssoVersionHistory(int iAssoDocID, ref Tools roTools) : base(ref roTools, "Associated Document History")
        {
            ShowIds("Associated document ID", iAssoDocID);
        }
    }

    public class frmCheckInComments : WrenchWindow
    {
        public DataSet oDsXrefsSet { get; set; }
        public DataSet NucleusDocDetails { get; set; }
        public int OrderId { get; set; }
        public bool bKeepCo_Status_ChkinCmmt { get; set; }
        public string sCheckiFileTodelete { get; set; } = string.Empty;
        public DataSet coDs { get; set; }
        public bool bReplaceCancelled { get; set; }

        public frmCheckInComments(ref Tools roTools, ref DataSet roDs, int iDocID) : base(ref roTools, "Check In")
        {
            coDs = roDs;
            ShowIds("Document ID", iDocID);
        }

        public void CheckinCommentLoad_Main() { }
        public void CheckinFileMain() { }
    }

    public class frmCheckOutComments : WrenchWindow
    {
        public DataSet coDs { get; set; }

        public frmCheckOutComments(ref Tools roTools, ref DataSet roDs, int iDocID) : base(ref roTools, "Check Out")
        {
            coDs = roDs;
            ShowIds("Document ID", iDocID);
        }

        public void CheckOutComments_Load_Main(ref string rsWindowStatus) { }
        public void CheckoutFile_Main() { }
    }

    public class frmCopyComplete : WrenchWindow
    {
        public bool bCalledForGenerateTemplate { get; set; }

        public frmCopyComplete(ref Tools roTools, int iCopyOut, string sTargetPath) : base(ref roTools, "Copy Complete")
        {
            ShowIds("Copied to", sTargetPath);
        }

        public frmCopyComplete(ref Tools roTools, int iCopyOut, DataSet oDsBulkCopyOut, string sTargetPath) : this(ref roTools, iCopyOut, sTargetPath)
        {
        }
    }

    public class frmSelectSpecterForSignature : WrenchWindow
    {
        public int IDOC_ID { get; set; }
        public DataSet GridData { get; set; }
        public bool IsOKclicked { get; set; }
        public int SelectedSpecter { get; set; }
        public int SelectedSpecterFileID { get; set; }
        public string SelectedFilename { get; set; } = string.Empty;

        public frmSelectSpecterForSignature(ref Tools roTools) : base(ref roTools, "Select Specter")
        {
        }
    }

    public class frmWorkspacePreview
    {
        public static bool bCancel;
    }
}
