// Stand-in for the Wrench Enterprise client's dashboard comparison window: a plain window.
using Shared;

namespace Dash_Board
{
    public class frmCompareDashBoard : WrenchWindow
    {
        public frmCompareDashBoard(ref Tools roTools, int iWBS_ID, int iSourceValue, int iDestinationValue, int iOrderId) : base(ref roTools, "Compare Dashboard")
        {
            ShowIds("WBS ID", iWBS_ID, "Project ID", iOrderId);
        }
    }
}
