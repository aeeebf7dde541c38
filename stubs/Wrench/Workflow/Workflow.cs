// Stand-in for the Wrench Enterprise client's Workflow: the workflow windows (plain) and cWorkFlow, whose
// look-ups read the stand-in server and whose actions report their success.
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Workflow
{
    public class cWorkFlow
    {
        public enum DefaultWorkflowTab { MultiFunctionalWF = 0 }
        public enum SendUIOption { FromCommonUI = 0 }

        Tools oTools = null;

        public cWorkFlow(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int HasWorkFlowIsGuidedWorkflow(int iObjectId, string sObjectType, ref bool rbWFExists, ref bool rbCheckDocStatus, ref int riAttachedTo, ref string rsErr)
        {
            rbWFExists = false;
            return 1;
        }

        public int GetWorkFlowDetails(string sObjectType, ref List<string> rlObjectIds, ref bool rbNonTransWF, ref string rsErr) { return 0; }

        public int GetTeamId(int iObjectId, string sObjectType, ref int riWfTeamId, ref string rsErr) { return 1; }

        public int SendClientCommNotification(int iRouteType, bool bNotify, DataTable oDtLinkedObjects, ref string rsErr) { return 1; }
    }

    public class frmSelWorkFlow : WrenchWindow
    {
        public bool bNonTransWF { get; set; }
        public DataSet oDsRes { get; set; }

        public frmSelWorkFlow(int iCalledFrom, ref Tools roTools) : base(ref roTools, "Select Workflow")
        {
        }
    }

    public class frmAssignWF : WrenchWindow
    {
        public int iSystemId { get; set; }
        public int iAreaCodeId { get; set; }
        public int iOrderID { get; set; }
        public int iWorkFlowTeamID { get; set; }
        public string sObjectType { get; set; }
        public bool bIsMultipleAssign { get; set; }
        public bool ShowWorkflowsWithExternalStages { get; set; }
        public int iAssignSuccess { get; set; }
        public bool BypassOnStartWorkFlow { get; set; }
        public bool bCallforSingleAdd { get; set; }
        public DataSet oDsGuidedUsers { get; set; }
        public DataSet oDsUnGuidedUsers { get; set; }
        public DataSet oDsConfigMail { get; set; }
        public DataTable oDtToBeReplyUser { get; set; }
        public string sTeamName { get; set; }
        public int iDefMail { get; set; }
        public string sAppType { get; set; }
        public bool bSelectedTab { get; set; }
        public int AreaCodeForDoc { get; set; }

        public frmAssignWF(ref DataTable roDtObjects, ref Tools roTools) : base(ref roTools, "Assign Workflow")
        {
        }

        public frmAssignWF(int iOrderID, int iGenoKey, ref Tools roTools) : base(ref roTools, "Assign Workflow")
        {
            ShowIds("Project ID", iOrderID, "Genealogy", iGenoKey);
        }
    }
}
