namespace WrenchoutLookAddIn
{
    partial class frmDocumentList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gcDocumentList = new DevExpress.XtraGrid.GridControl();
            this.cmsView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmIView = new System.Windows.Forms.ToolStripMenuItem();
            this.gvDocumentList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcIDocID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcDocumentList)).BeginInit();
            this.cmsView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocumentList)).BeginInit();
            this.SuspendLayout();
            // 
            // gcDocumentList
            // 
            this.gcDocumentList.ContextMenuStrip = this.cmsView;
            this.gcDocumentList.Location = new System.Drawing.Point(0, 0);
            this.gcDocumentList.MainView = this.gvDocumentList;
            this.gcDocumentList.Name = "gcDocumentList";
            this.gcDocumentList.Size = new System.Drawing.Size(558, 200);
            this.gcDocumentList.TabIndex = 0;
            this.gcDocumentList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDocumentList});
            this.gcDocumentList.DoubleClick += new System.EventHandler(this.gcDocumentList_DoubleClick);
            // 
            // cmsView
            // 
            this.cmsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmIView});
            this.cmsView.Name = "cmsView";
            this.cmsView.Size = new System.Drawing.Size(153, 48);
            // 
            // tsmIView
            // 
            this.tsmIView.Name = "tsmIView";
            this.tsmIView.Size = new System.Drawing.Size(152, 22);
            this.tsmIView.Text = "View";
            this.tsmIView.Click += new System.EventHandler(this.tsmIView_Click);
            // 
            // gvDocumentList
            // 
            this.gvDocumentList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcIDocID,
            this.gcDocNo,
            this.gcRevNo});
            this.gvDocumentList.GridControl = this.gcDocumentList;
            this.gvDocumentList.Name = "gvDocumentList";
            this.gvDocumentList.OptionsBehavior.Editable = false;
            this.gvDocumentList.OptionsMenu.EnableColumnMenu = false;
            // 
            // gcIDocID
            // 
            this.gcIDocID.Caption = "gridColumn1";
            this.gcIDocID.FieldName = "IDOC_ID";
            this.gcIDocID.Name = "gcIDocID";
            // 
            // gcDocNo
            // 
            this.gcDocNo.Caption = "Document Number";
            this.gcDocNo.FieldName = "DOC_NO";
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDocNo.Visible = true;
            this.gcDocNo.VisibleIndex = 0;
            // 
            // gcRevNo
            // 
            this.gcRevNo.FieldName = "REVISION_NO";
            this.gcRevNo.Name = "gcRevNo";
            // 
            // frmDocumentList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 201);
            this.Controls.Add(this.gcDocumentList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocumentList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document List";
            this.Load += new System.EventHandler(this.frmDocumentList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gcDocumentList)).EndInit();
            this.cmsView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvDocumentList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcDocumentList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocumentList;
        private System.Windows.Forms.ContextMenuStrip cmsView;
        private System.Windows.Forms.ToolStripMenuItem tsmIView;
        private DevExpress.XtraGrid.Columns.GridColumn gcIDocID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
    }
}
