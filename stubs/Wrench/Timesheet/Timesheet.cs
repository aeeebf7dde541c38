// Stand-in for the Wrench Enterprise client's timesheet view window: a plain window.
using Shared;

namespace Timesheet
{
    public class frmCustomiseTimesheetViews : WrenchWindow
    {
        public string sViewName { get; set; } = string.Empty;
        public int iSelViewID { get; set; }

        public frmCustomiseTimesheetViews(ref Tools roTools, int iObject, int iView) : base(ref roTools, "Timesheet Views")
        {
        }
    }
}
