// Stand-in for the Wrench Enterprise client's MOM (minutes of meeting) windows: plain windows showing the
// ids they were opened with.
using Shared;

namespace MOM
{
    public class frmMOM : WrenchWindow
    {
        public bool CalledFromDocUsageInfo { get; set; }

        public frmMOM(ref Tools roTools, int iMOM_ID) : base(ref roTools, "Minutes of Meeting")
        {
            ShowIds("MOM ID", iMOM_ID);
        }
    }

    public class frmMOMPointsAdd : WrenchWindow
    {
        public int CallForEdit { get; set; }

        public frmMOMPointsAdd(ref Tools roTools, int iMOMID, int iActionItemId, string sMode) : base(ref roTools, "Action Item")
        {
            ShowIds("MOM ID", iMOMID, "Action item ID", iActionItemId);
        }
    }
}
