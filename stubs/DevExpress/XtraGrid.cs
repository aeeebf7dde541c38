// Replacement for the DevExpress XtraGrid members that the add-in uses: a grid control shown as a WinForms
// DataGridView that lists its DataSource's rows in the visible columns of its main GridView.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
        }

        public BaseView MainView { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            GridView oView = MainView as GridView;
            if (oView != null && oView.Columns.Count > 0)
            {
                AutoGenerateColumns = false;
                Columns.Clear();
                foreach (GridColumn oColumn in oView.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                    Columns.Add(new DataGridViewTextBoxColumn { Name = oColumn.Name, DataPropertyName = oColumn.FieldName, HeaderText = oColumn.Caption ?? oColumn.FieldName });
            }
            base.OnDataSourceChanged(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// These do nothing in this stub, whereas in DevExpress they suspend and resume the view's
        /// updates during initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsMenu OptionsMenu { get; } = new OptionsMenu();

        /// <summary>
        /// The row handle of the grid's current row, -1 when there is none.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return GridControl != null && GridControl.CurrentRow != null ? GridControl.CurrentRow.Index : -1; }
        }

        public DataRow GetDataRow(int iRowHandle)
        {
            if (GridControl == null || iRowHandle < 0 || iRowHandle >= GridControl.Rows.Count)
                return null;
            DataRowView oRowView = GridControl.Rows[iRowHandle].DataBoundItem as DataRowView;
            return oRowView == null ? null : oRowView.Row;
        }
    }

    public class OptionsBehavior
    {
        /// <summary>
        /// Editable and AllowEdit are only stored in this stub, because the grid is always
        /// read-only; in DevExpress they decide whether cells can be edited.
        /// </summary>
        public bool Editable { get; set; } = true;
    }

    public class OptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }
}
