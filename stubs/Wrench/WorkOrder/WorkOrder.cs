// Stand-in for the Wrench Enterprise client's project windows: the project window (plain, showing the
// project id) and the project search (lists ORDER_MASTER, gives back the pick).
using System.Data;
using Shared;

namespace WorkOrder
{
    public class frmOrder : WrenchWindow
    {
        int iOrderId = 0;
        public int iProjectId { get { return iOrderId; } set { iOrderId = value; ShowIds("Project ID", value); } }
        public int iCallFromWBS { get; set; }

        public frmOrder(ref Tools roTools) : base(ref roTools, "Project")
        {
        }

        public frmOrder(ref Tools roTools, string sCalledFrom) : this(ref roTools)
        {
        }
    }

    public class frmOrderSearch : PickWindow
    {
        public DataSet oDsSearchResult { get { return coDsPicked; } }

        public frmOrderSearch(ref Tools roTools, ref string rsProjectTypeID, ref bool rbFromReport, bool bAllowEditing) : base(ref roTools, "Project Search", "*,SELECT ORDER_ID, ORDER_NO, ORDER_NAME FROM ORDER_MASTER")
        {
        }
    }
}
