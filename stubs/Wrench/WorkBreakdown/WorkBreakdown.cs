// Stand-in for the Wrench Enterprise client's WorkBreakdown: task windows (plain, showing the ids they were
// opened with) and the task tools, whose actions report their success.
using System.Collections.Generic;
using System.Data;
using Shared;

namespace WorkBreakdown
{
    public class frmTaskDetails : WrenchWindow
    {
        public enum OperationMode { eApproval = 0, eValidator = 1, ViewObject = 2, EDIT = 3 }

        int iTaskID = 0;
        public int iTask_ID { get { return iTaskID; } set { iTaskID = value; ShowIds("Task ID", value); } }
        public int iCalledSend { get; set; }
        public int iCalledFromWS { get; set; }
        public bool bCalledFromTask { get; set; }
        public bool CallForWfDetals { get; set; }
        public OperationMode eOperationMode { get; set; }
        public int IWBS_ID { get; set; }
        public int ITask_ID { get { return iTask_ID; } set { iTask_ID = value; } }
        public int ISlNo { get; set; }
        public int iOrder_ID { get; set; }
        public int iSummaryTask { get; set; }
        public int iTasklevel { get; set; }
        public int iIsForDocument { get; set; }
        public bool bMultipleUpdate { get; set; }
        public bool bCalledFromOutlook { get; set; }

        public frmTaskDetails(ref Tools roTools) : base(ref roTools, "Task Details")
        {
        }
    }

    public class frmTaskGenealogy : WrenchWindow
    {
        public bool bCancelled { get; set; } = true;
        public string sTaskGeno { get; set; }
        public string sTskLevels { get; set; }

        public frmTaskGenealogy(ref Tools roTools, ref string rsGeno, ref string rsTaskLevels, bool bSingle) : base(ref roTools, "Task Genealogy")
        {
            sTaskGeno = rsGeno;
            sTskLevels = rsTaskLevels;
            ShowIds("Genealogy", rsGeno);
        }
    }

    public class frmTaskName : WrenchWindow
    {
        public bool bOk { get; set; }
        public DataSet oDsTaskSearch { get; set; }

        public frmTaskName(ref Tools roTools, bool bSingle) : base(ref roTools, "Task Name")
        {
        }
    }

    public class frmScheduling : WrenchWindow
    {
        public frmScheduling(ref Tools roTools, int iRuleSetID, int iTaskId, int iOrderID, string sCalledFrom) : base(ref roTools, "Scheduling")
        {
            ShowIds("Rule set ID", iRuleSetID, "Task ID", iTaskId, "Project ID", iOrderID);
        }
    }

    public class Reopen : WrenchWindow
    {
        public Reopen(int iWBS_ID, bool bOnlyHistory, string sObject, DataSet oDsReviseDetails, ref Tools roTools) : base(ref roTools, "Revise History")
        {
            ShowIds("WBS ID", iWBS_ID);
        }
    }

    public class WBSTools
    {
        Tools oTools = null;

        public WBSTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        public WBSTools(ref Tools roTools, bool bAssignRequired) : this(ref roTools)
        {
        }

        public void BypassTasks(string[] saTaskIds, bool bAskConfirmation, int iCalledFor) { }

        public int StartWF(DataSet oDsCopiedRows, int iOrderId, ref string rsErr, ref bool rbRouteSuccess, ref int riRetBypass, ref bool rbEnableMenu)
        {
            rbRouteSuccess = true;
            return 1;
        }

        public void Get_UsersFromWorkflow(int iWFTeamId, int iTaskId, int iTaskRevNo, bool bDocumentTask, int iDocumentGenealogyId, int iOrderId, int iSystemId, int iAreaId, int iDoNotCalculateBudgetted, ref decimal rdBudgettedCost, ref decimal rdBudgettedHrs, ref decimal rdTotalLeadTime, ref DataSet roDsResources, ref DataSet roDsResGrpDetails, ref DataSet roDsCopyTaskRes, ref string rsErr) { }

        public void AddResources(int iTaskId, int iTaskRevNo, DataSet oDsResource, ref string[] rsaInsertResourceQuery, ref string rsErr) { }

        public int ShowCustomerWorkspace(DataSet oDsTaskWSDetails, ref string rsErr) { return 1; }

        public int SetRuleset(int iTaskId, ref string rsErr) { return 1; }

        public int GetWorkFolwDetails(List<string> lObjects, ref DataSet roDsWFDetails, ref string rsErr) { return 0; }
    }

    public class WBSFunctions
    {
        Tools oTools = null;

        public WBSFunctions(ref Tools roTools)
        {
            oTools = roTools;
        }

        public int AssignDocumentGenealogyintoTask(int iTaskId, ref string rsErr) { return 1; }
    }
}
