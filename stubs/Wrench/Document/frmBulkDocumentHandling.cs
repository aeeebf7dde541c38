// Stand-in for the Wrench Enterprise client's bulk document window (Document.frmBulkDocumentHandling):
// shows its "Documents" grid; the fields the add-in reaches by reflection exist under their exact names.
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Shared;
using WBizLogics;

namespace Document
{
    public class frmBulkDocumentHandling : WrenchWindow
    {
        private DataSet oDsGrid = new DataSet();
        private NavBarItem navBarItemGenOptions = new NavBarItem();
        private NavBarItem navBarItemProperties = new NavBarItem();
        private NavBarItem navBarItemNumbOptions = new NavBarItem();
        private NavBarItem navBarItemWFOptions = new NavBarItem();
        private NavBarGroup navItemTaskProperties = new NavBarGroup();
        private NavBarGroup navBarGroupRoutingOptions = new NavBarGroup();
        private NavBarGroup navBarGroup2 = new NavBarGroup();
        private ToolStripButton tbnAddtoWrench = new ToolStripButton("Add to Wrench") { Enabled = false, DisplayStyle = ToolStripItemDisplayStyle.Text };
        private ToolStripButton tbnUpdateCustom = new ToolStripButton("Update Custom") { Enabled = false, DisplayStyle = ToolStripItemDisplayStyle.Text };
        private DataGridView dgvDocuments = new DataGridView();

        public CEnum.MultipleDocumentAccessMode AccessMode { get; set; }
        public CEnum.MultipleDocumentAccessMode ECallFrom { get; set; }
        public Enumerators.AddFileType EAddFileType { get; set; }
        public int iExGenoKey { get; set; }
        public int iExWorkflowid { get; set; }
        public DataSet OutlookMailData { get; set; }
        public int IsFromTaskDetails { get; set; }
        public Tools OTools { get { return oTools; } set { oTools = value; } }
        public int IGenoKey { get; set; }
        public int IAttcah { get; set; }

        public frmBulkDocumentHandling(ref Tools roTools) : base(ref roTools, "Add Multiple Documents")
        {
            DataTable oDocuments = oDsGrid.Tables.Add("Documents");
            foreach (string sColumn in new string[] { "SRLNO", "COMMENTS", "FILE_PATH", "FILE_NAME", "DOCUMENT_GENEALOGY", "DOCUMENT_GENEALOGYID",
                "DOCUMENT_ID", "DOCUMENT_NO", "DOCUMENT_DESC", "CLIENT_DOC_NO", "VENDOR_DOC_NO", "APR_REQ_CODE", "REV_NO", "REV_NO_ID", "REV_ID",
                "LCS_STATUS", "USER_REV_NO", "USER_REV_NO_ID", "USER_INT_REV_ID", "SHEET_NO", "NO_OF_SHEETS", "END_OF_LIFE", "PROJECT_NO",
                "PROJECT_DESC", "PROJECT_ID", "WF_TEAM_NAME", "WF_TEAM_ID", "ADD_AS_RELEASED", "IS_IMPORTED", "IS_ADD_PHY_DOC", "TASK_ID",
                "IS_TASKDOCUMENT", "DOCUMENT_ADDED", "DOCUMENT_ROUTED", "ROUTE_REQUIERED", "WEIGHTAGE", "IS_INSIDE_TASK", "IS_LINKED",
                "CORRESPONDENCE_TYPE", "EXPECTED_REV_DATE", "REPLY_REQUIRED", "TOBEREPLY_BY", "LETTER_DATE", "IS_TASK_RESERVED", "RECEIPT_DATE",
                "CORR_ISSUE_DATE", "EXPECTED_REPLY_DATE", "TO_BE_REPLIED_BY", "TO_BE_REPLIED_BY_USERNAME", "CORRESPONDENCE_REF_NO", "GENO_TYPE",
                "MAIL_FROM", "MAIL_TO", "MAIL_CC", "MAIL_REVD_DATE", "MAIL_SUBJECT", "MAIL_BODY", "HAS_ATTACHMENT", "REPLY_STATUS",
                "REPLAY_RECEIPT_DATE", "REPLY_EXPECTED_FROM_USER_NAME", "TOBEREPLY_BY_USER_NAME", "DOCUMENT_TYPE", "IS_FROM_PROJECT", "IS_LCS",
                "PRO_INI", "IS_CUST_FAIL", "IS_GENO_CHECK", "DOC_NO_RESERVED", "CLIENT_DOC_RESERVED", "VENDOR_DOC_RESERVED", "APR_REQ_CODE_RESERVED" })
                oDocuments.Columns.Add(sColumn, sColumn == "SRLNO" ? typeof(int) : typeof(object));
            ClientSize = new System.Drawing.Size(800, 300);
            lblDetails.Dock = DockStyle.Top;
            ToolStrip oToolStrip = new ToolStrip(tbnAddtoWrench, tbnUpdateCustom);
            dgvDocuments.Dock = DockStyle.Fill;
            dgvDocuments.AllowUserToAddRows = false;
            dgvDocuments.DataSource = oDocuments;
            Controls.Add(dgvDocuments);
            Controls.Add(oToolStrip);
            dgvDocuments.BringToFront();
        }

        /// <summary>
        /// Shows the window for the task's mails or attachments: 1 when it was shown.
        /// </summary>
        public int ShowWindow(ref DataSet roDsTask, int iTaskId, string sTaskName, int iRevNo, string sOrderNo, ref string rsErr, ref bool rbCancelled)
        {
            ShowDialog();
            return 1;
        }
    }
}
