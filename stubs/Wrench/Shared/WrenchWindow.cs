// Stand-in base for the Wrench Enterprise client's windows: a plain form that shows its title and the ids
// it was opened with.
using System.Windows.Forms;

namespace Shared
{
    public class WrenchWindow : Form
    {
        protected Tools oTools = null;
        protected Label lblDetails = new Label();

        public WrenchWindow()
        {
            lblDetails.Dock = DockStyle.Fill;
            Controls.Add(lblDetails);
        }

        public WrenchWindow(ref Tools roTools, string sTitle) : this()
        {
            oTools = roTools;
            Text = sTitle;
            lblDetails.Text = sTitle;
        }

        /// <summary>
        /// The ids the window was opened with, as shown in it.
        /// </summary>
        public string Details
        {
            get { return lblDetails.Text; }
        }

        protected void ShowIds(params object[] oaNamesAndValues)
        {
            string sText = Text;
            for (int i = 0; i + 1 < oaNamesAndValues.Length; i += 2)
                sText += "\r\n" + oaNamesAndValues[i] + ": " + oaNamesAndValues[i + 1];
            lblDetails.Text = sText;
        }
    }
}

namespace Shared
{
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Stand-in base for the Wrench client's search windows: lists the rows of a query of the stand-in
    /// server and gives back the rows the user picks (OK) in coDsPicked.
    /// </summary>
    public class PickWindow : WrenchWindow
    {
        protected DataSet coDsPicked = null;

        public DataSet Picked { get { return coDsPicked; } }
        protected DataGridView dgvRows = new DataGridView();
        protected Button btnOK = new Button();

        public PickWindow(ref Tools roTools, string sTitle, string sQuery) : base(ref roTools, sTitle)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            lblDetails.Dock = DockStyle.Top;
            dgvRows.Dock = DockStyle.Fill;
            dgvRows.ReadOnly = true;
            dgvRows.AllowUserToAddRows = false;
            dgvRows.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            btnOK.Text = "OK";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.Click += (s, e) => { Pick(); DialogResult = DialogResult.OK; Close(); };
            Controls.Add(dgvRows);
            Controls.Add(btnOK);
            dgvRows.BringToFront();
            if (roTools.GetData(roTools.Native, new string[] { sQuery }, ref oDs, ref sErr) == 1)
                dgvRows.DataSource = oDs.Tables[0];
            else
                lblDetails.Text = sErr;
        }

        void Pick()
        {
            DataTable oTable = dgvRows.DataSource as DataTable;
            if (oTable == null)
                return;
            DataTable oPicked = oTable.Clone();
            foreach (DataGridViewRow oRow in dgvRows.SelectedRows)
                oPicked.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
            coDsPicked = new DataSet();
            coDsPicked.Tables.Add(oPicked);
        }
    }
}
