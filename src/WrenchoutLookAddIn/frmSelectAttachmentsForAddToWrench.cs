/*
 * Shows a grid bound to a table of attachments supplied by the caller and records whether the user
 * confirmed with OK. The caller must set GetSetFileSelectTable before the window loads, because
 * Load binds it. Afterwards the caller reads IsOkbuttonclicked and the table itself, which
 * receives the grid's edits through data binding.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WrenchoutLookAddIn
{
    /// <summary>
    /// Lets the user tick the mail attachments to add to Wrench.
    /// </summary>
    public partial class frmSelectAttachmentsForAddToWrench : Form
    {
        #region Members
        private DataTable oDtFiles = null;
        #endregion

        #region Properties
        /// <summary>
        /// The attachments (SL_NO, FILE_PATH, ICON, IS_CHECKED, FILE_NAME); IS_CHECKED is 1 for a ticked file.
        /// </summary>
        public DataTable GetSetFileSelectTable
        {
            get { return oDtFiles; }
            set { oDtFiles = value; }
        }

        /// <summary>
        /// True when the window was closed with OK.
        /// </summary>
        public bool IsOkbuttonclicked { get; set; }
        #endregion

        #region Constructor
        public frmSelectAttachmentsForAddToWrench()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void frmSelectAttachmentsForAddToWrench_Load(object sender, EventArgs e)
        {
            try
            {
                // Because binding happens only at Load, a table assigned after the window is shown
                // is not displayed. A binding error is swallowed and leaves the grid empty.
                dgvFiles.DataSource = oDtFiles;
            }
            catch { }
        }

        private void dgvFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Each Icon value is converted to a Bitmap as the cell is formatted. Setting
                // FormattingApplied stops the grid from formatting the value further.
                if (e.Value is System.Drawing.Icon)
                {
                    e.Value = ((System.Drawing.Icon)e.Value).ToBitmap();
                    e.FormattingApplied = true;
                }
            }
            catch { }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // EndEdit commits the cell still being edited, so a box ticked just before OK
                // reaches IS_CHECKED in the table.
                dgvFiles.EndEdit();
                IsOkbuttonclicked = true;
                this.Close();
            }
            catch { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // IsOkbuttonclicked stays unchanged here, false unless set earlier, so the caller
                // treats this close like closing the window directly.
                this.Close();
            }
            catch { }
        }
        #endregion
    }
}
