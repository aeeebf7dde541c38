/*
 * Shows a read-only grid of documents from a supplied data set and opens a details dialog for the
 * chosen row. Load binds the first table's default view to the grid. Both the View context-menu
 * item and a grid double-click read the focused row's hidden IDOC_ID and REVISION_NO values and
 * pass them, with the shared Tools, to Document.frmDocDetails.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;

namespace WrenchoutLookAddIn
{
    public partial class frmDocumentList : Form
    {
        private Tools oTools = null;
        private string[] sList = null;
        /// <summary>
        /// Starts as an empty DataSet, so a form built without one has no table to bind.
        /// </summary>
        private DataSet oDsDocList = new DataSet();
        public frmDocumentList(ref Tools rTools)
        {
            InitializeComponent();
            this.oTools = rTools;

        }
        public frmDocumentList(ref Tools roTools, string[] rsList)
        {
            this.sList = rsList;
            this.oTools = roTools;
            InitializeComponent();
        }
        public frmDocumentList(ref Tools roTools, DataSet roDsDocList)
        {
            this.oDsDocList = roDsDocList;
            this.oTools = roTools;
            InitializeComponent();
        }

        private void frmDocumentList_Load(object sender, EventArgs e)
        {
            try
            {
                // Only table 0 is shown. If the data set has no table, the indexer throws, the
                // empty catch swallows it and the grid stays empty.
                this.gcDocumentList.DataSource = this.oDsDocList.Tables[0].DefaultView;
            }
            catch
            {
            }
            finally
            {
            }
        }      

        private void tsmIView_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                int iDocID = 0;
                int iRevisionNo = 0;
                // Only DOC_NO is visible in the grid, so the ID and revision are read from the
                // underlying DataRow rather than from displayed cells.
                DataRow dr =this.gvDocumentList.GetDataRow(this.gvDocumentList.FocusedRowHandle);
                // TryParse leaves 0 when a value is blank or not numeric, so a row without a
                // usable ID opens nothing, and a missing revision is passed as 0.
                int.TryParse(dr["IDOC_ID"].ToString(), out iDocID);
                int.TryParse(dr["REVISION_NO"].ToString(),out iRevisionNo);
                if (iDocID > 0)
                {
                    Document.frmDocDetails ofrmDocDetails = new Document.frmDocDetails(ref this.oTools, iDocID, iRevisionNo);
                    ofrmDocDetails.ShowDialog();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void gcDocumentList_DoubleClick(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                int iDocID = 0;
                int iRevisionNo = 0;
                // These are the same steps as the View menu item; for example, a focused row with
                // IDOC_ID 42 and REVISION_NO 3 opens details for document 42, revision 3.
                DataRow dr = this.gvDocumentList.GetDataRow(this.gvDocumentList.FocusedRowHandle);
                int.TryParse(dr["IDOC_ID"].ToString(), out iDocID);
                int.TryParse(dr["REVISION_NO"].ToString(), out iRevisionNo);
                if (iDocID > 0)
                {
                    Document.frmDocDetails ofrmDocDetails = new Document.frmDocDetails(ref this.oTools, iDocID, iRevisionNo);
                    ofrmDocDetails.ShowDialog();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
