namespace WelroTro
{
    partial class Demar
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Demar));
            this.BtnSync = new System.Windows.Forms.Button();
            this.CmbBase = new System.Windows.Forms.ComboBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Version = new System.Windows.Forms.Label();
            this.parametresDataSet = new WelroTro.ParametresDataSet();
            this.taxisBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.taxisTableAdapter = new WelroTro.ParametresDataSetTableAdapters.TaxisTableAdapter();
            this.labelAction = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.parametresDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxisBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnSync
            // 
            resources.ApplyResources(this.BtnSync, "BtnSync");
            this.BtnSync.Name = "BtnSync";
            this.BtnSync.UseVisualStyleBackColor = true;
            this.BtnSync.Click += new System.EventHandler(this.BtnSync_Click);
            // 
            // CmbBase
            // 
            this.CmbBase.FormattingEnabled = true;
            resources.ApplyResources(this.CmbBase, "CmbBase");
            this.CmbBase.Name = "CmbBase";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // Version
            // 
            resources.ApplyResources(this.Version, "Version");
            this.Version.Name = "Version";
            // 
            // parametresDataSet
            // 
            this.parametresDataSet.DataSetName = "ParametresDataSet";
            this.parametresDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // taxisBindingSource
            // 
            this.taxisBindingSource.DataMember = "Taxis";
            this.taxisBindingSource.DataSource = this.parametresDataSet;
            // 
            // taxisTableAdapter
            // 
            this.taxisTableAdapter.ClearBeforeFill = true;
            // 
            // labelAction
            // 
            resources.ApplyResources(this.labelAction, "labelAction");
            this.labelAction.Name = "labelAction";
            // 
            // Demar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.Version);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.CmbBase);
            this.Controls.Add(this.BtnSync);
            this.Name = "Demar";
            this.Load += new System.EventHandler(this.Demar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.parametresDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxisBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button BtnSync;
        private System.Windows.Forms.ComboBox CmbBase;
        private System.Windows.Forms.ProgressBar progressBar1;
        private ParametresDataSet parametresDataSet;
        private System.Windows.Forms.BindingSource taxisBindingSource;
        private WelroTro.ParametresDataSetTableAdapters.TaxisTableAdapter taxisTableAdapter;
        private System.Windows.Forms.Label Version;
        private System.Windows.Forms.Label labelAction;
    }
}
