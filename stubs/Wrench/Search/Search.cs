// Stand-in for the Wrench Enterprise client's Search: the common searches (pick windows over the stand-in
// server's masters), the workflow send window (plain) and the advanced document search.
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Search
{
    public class CommonSearch
    {
        Tools oTools = null;

        public int ICalledFrom { get; set; }
        public bool ForMultySearch { get; set; }
        public string WFT_IDs { get; set; }
        public bool bCanChangeWFName { get; set; }
        public int iSelectedSequence { get; set; }

        public CommonSearch(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int Get_WFTeam(ref DataSet roDs, ref string rsErr)
        {
            string sTeamName = string.Empty;
            return Get_WFTeam(ref roDs, ref sTeamName, false, ref rsErr);
        }

        public int Get_WFTeam(ref DataSet roDs, ref string rsTeamName, bool bShowNoWf, ref string rsErr)
        {
            return Get_WFTeam(ref roDs, ref rsTeamName, bShowNoWf, ref rsErr, -1, false);
        }

        /// <summary>
        /// Lets the user pick a workflow team from WF_TEAM_MST.
        /// </summary>
        public int Get_WFTeam(ref DataSet roDs, ref string rsTeamName, bool bOption, ref string rsErr, int iWFTeamId, bool bMultiple)
        {
            int iRet = Pick("Workflow Teams", "*,SELECT WF_TEAM_ID, WF_TEAM_NAME FROM WF_TEAM_MST", ref roDs);
            if (roDs != null && roDs.Tables[0].Rows.Count > 0)
                rsTeamName = roDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
            return iRet;
        }

        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, DataSet oDsObjects, Workflow.cWorkFlow.SendUIOption eOption, ref string rsErr)
        {
            int iUserCount = 0;
            return ShowWorkFlow(eTab, oDsObjects, eOption, ref iUserCount, ref rsErr);
        }

        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, DataSet oDsObjects, Workflow.cWorkFlow.SendUIOption eOption, ref int riUserCount, ref string rsErr)
        {
            using (WrenchWindow oWindow = new WrenchWindow(ref oTools, "Send"))
                oWindow.ShowDialog();
            return 1;
        }

        public int BulkRoute(ref DataSet roDsRoutingData, string sObject, ref DataSet roDsErrors, ref string rsErr) { return 1; }

        public int Get_Customer(ref DataSet roDs, ref string rsErr) { return Pick("Customers", "*,SELECT CUSTOMER_CODE, NAME FROM CUSTOMER_MSTR", ref roDs); }

        public int Get_Vendor(ref DataSet roDs, ref string rsErr) { return Pick("Vendors", "*,SELECT VENDOR_CODE, VENDOR_NAME FROM VENDOR_HDR_MST", ref roDs); }

        public int Get_OtherUnit(ref DataSet roDs, ref string rsErr) { return Pick("Other Units", "*,SELECT OTHER_UNIT_CODE, OTHER_UNIT_NAME FROM OTHUNIT_HDR_MSTR", ref roDs); }

        public int Get_Discipline(ref DataSet roDs, int iOption, ref string rsErr) { return Pick("Disciplines", "*,SELECT DISPLN_CODE, DISPLN_NAME FROM DISCIPLINE_MSTR", ref roDs); }

        int Pick(string sTitle, string sQuery, ref DataSet roDs)
        {
            using (PickWindow oWindow = new PickWindow(ref oTools, sTitle, sQuery))
            {
                if (oWindow.ShowDialog() != DialogResult.OK)
                    return 0;
                roDs = oWindow.Picked;
            }
            return 1;
        }
    }

    public class frmAdvancedSearch : PickWindow
    {
        public int MDI_ChildMode { get; set; }
        public int iCalledForSerachAndSelect { get; set; }
        public bool bIsMultiple { get; set; }
        public int CallFromCorrespondence { get; set; }
        public DataSet coDs { get { return coDsPicked; } }

        public frmAdvancedSearch(ref Tools roTools) : base(ref roTools, "Advanced Search", "*,SELECT IDOC_ID, DOC_NO, DOC_DESCRIPTION, REVISION_NO FROM DOC_INFO")
        {
        }
    }
}
