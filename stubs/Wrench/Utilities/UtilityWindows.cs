// Stand-in for the Wrench Enterprise client's Utilities windows: plain windows showing what they were opened
// with and giving back what the user enters.
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    public class frmMessageDetails : WrenchWindow
    {
        string sMessage = string.Empty;
        public string sShowMessage { get { return sMessage; } set { sMessage = value; ShowIds("Message", value); } }
        public string UIFrom { get; set; }
        public DataSet oDsValues { get; set; }
        public DataSet oDsDetails { get; set; }
        public bool NoChoice { get; set; }
        public bool bNoclick { get; set; }
        public new string DialogResult { get; set; } = string.Empty;

        public frmMessageDetails(MessageBoxIcon eIcon, ref Tools roTools) : base(ref roTools, "Message Details")
        {
        }
    }

    public class frmHelpGrid : WrenchWindow
    {
        public frmHelpGrid(string sError, DataSet oDsError)
        {
            Text = "Errors";
            lblDetails.Text = sError;
        }
    }

    public class frmHelpContext : WrenchWindow
    {
        public string Help_id { get; set; } = string.Empty;

        public frmHelpContext(ref Tools roTools, DataSet oDsHelp) : base(ref roTools, "Help")
        {
        }
    }

    public class frmHoldingComment : WrenchWindow
    {
        public bool bFromCP { get; set; }
        public bool bRemarks { get; set; }
        public bool btnoK { get; set; }
        public string sComment { get; set; } = string.Empty;

        public frmHoldingComment(string sTitle, ref Tools roTools) : base(ref roTools, sTitle)
        {
        }
    }

    public class frmReqRejRes : WrenchWindow
    {
        public string RejectReason { get; set; } = string.Empty;

        public frmReqRejRes(ref Tools roTools, string sTitle) : base(ref roTools, sTitle)
        {
        }
    }
}
