// Stand-in for the Wrench Enterprise client's add-document window (Document.frmAddDocument): the file, its
// genealogy (given, or picked by the user) and Add / Cancel. Add adds the document on the stand-in server as
// DocumentTools.AssignDocumentProperties does, links a reply to its parent correspondence, and sets
// DocumentID, DocumentNumber, DocumentNo and oTools.DOC_OPERATION = "SUCCESS"; Cancel adds nothing.
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public class frmAddDocument : WrenchWindow
    {
        private TextBox txtFile = new TextBox();
        private ComboBox cboGenealogy = new ComboBox();
        private Button btnAdd = new Button();
        private Button btnCancel = new Button();

        public string FilePath { get { return txtFile.Text; } set { txtFile.Text = value; } }
        public int OrderID { get; set; }
        public int CalledForCorrespondence { get; set; }
        public int CalledForOrder { get; set; }
        public int iParentCorMailId { get; set; }
        public int iGroupCorMailId { get; set; }
        public string sGroupCaption { get; set; }
        public bool bCalledFromOutlookplugin { get; set; }
        public int MailDirection { get; set; }
        public int DocGenKey { get; set; }
        public int ParentDocId { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNo { get; set; }
        public int DocumentID { get; set; }

        public frmAddDocument(ref Tools roTools) : base(ref roTools, "Add Document")
        {
            oTools.DOC_OPERATION = string.Empty;
            lblDetails.Dock = DockStyle.Top;
            cboGenealogy.DropDownStyle = ComboBoxStyle.DropDownList;
            cboGenealogy.Dock = txtFile.Dock = DockStyle.Top;
            btnAdd.Text = "Add";
            btnCancel.Text = "Cancel";
            btnAdd.Dock = btnCancel.Dock = DockStyle.Bottom;
            btnAdd.Click += btnAdd_Click;
            btnCancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { cboGenealogy, txtFile, btnAdd, btnCancel });
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, new string[] { "*,SELECT GENO_KEY, GENEALOGY_STRING FROM GENEALOGY WHERE OBJECT = 0" }, ref oDs, ref sErr) == 1)
            {
                cboGenealogy.DisplayMember = "GENEALOGY_STRING";
                cboGenealogy.ValueMember = "GENO_KEY";
                cboGenealogy.DataSource = oDs.Tables[0];
            }
            Load += (s, e) =>
            {
                if (DocGenKey > 0) cboGenealogy.SelectedValue = (long)DocGenKey;
                ShowIds("File", FilePath, "Genealogy", DocGenKey, "Reply to", ParentDocId);
            };
        }

        public frmAddDocument(ref Tools roTools, string sFilePath, Enumerators.AddFileType eFileType) : this(ref roTools)
        {
            FilePath = sFilePath;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string sErr;
            int iDocID = 0;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            oDocTools.bCalledFromOutlookPlugin = bCalledFromOutlookplugin;
            oDocTools.bIsIncoming = MailDirection == 0;
            if (oDocTools.AssignDocumentProperties(Convert.ToInt32(cboGenealogy.SelectedValue), ref iDocID, string.Empty, FilePath, Enumerators.AddFileType.Normal, null, out sErr) < 1)
            {
                lblDetails.Text = sErr;
                return;
            }
            if (iParentCorMailId > 0)
                LinkToParent(iDocID);
            DataSet oDs = new DataSet();
            oTools.GetData(oTools.Native, new string[] { "*,SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocID }, ref oDs, ref sErr);
            DocumentID = iDocID;
            DocumentNumber = DocumentNo = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
            oTools.DOC_OPERATION = "SUCCESS";
            Close();
        }

        void LinkToParent(int iDocID)
        {
            Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
            DataSet oDsSchema, oDs = new DataSet();
            string sErr;
            oDocument.GetSchemaLinkCorrespondence(out oDsSchema, out sErr);
            oTools.GetData(oTools.Native, new string[] { "*,SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = " + iDocID }, ref oDs, ref sErr);
            oDsSchema.Tables["INPUT_MAIN"].Rows.Add(1, oDs.Tables[0].Rows[0]["CORR_ID"], iParentCorMailId);
            oDocument.LinkCorrespondence(ref oDsSchema, out sErr);
        }
    }
}
