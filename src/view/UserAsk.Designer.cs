namespace WelroTro.view
{
    partial class UserAsk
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
            this.buttonDrasalix = new System.Windows.Forms.Button();
            this.buttonDalroVio = new System.Windows.Forms.Button();
            this.choiceGlobal = new System.Windows.Forms.CheckBox();
            this.choiceCurrent = new System.Windows.Forms.CheckBox();
            this.labelDrasalix = new System.Windows.Forms.Label();
            this.labelDalroVio = new System.Windows.Forms.Label();
            this.labelSelectData = new System.Windows.Forms.Label();
            this.dataDalroVio = new System.Windows.Forms.TextBox();
            this.dataDrasalix = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonDrasalix
            // 
            this.buttonDrasalix.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonDrasalix.Location = new System.Drawing.Point(178, 283);
            this.buttonDrasalix.Name = "buttonDrasalix";
            this.buttonDrasalix.Size = new System.Drawing.Size(125, 25);
            this.buttonDrasalix.TabIndex = 3;
            this.buttonDrasalix.Text = "Drasalix";
            this.buttonDrasalix.UseVisualStyleBackColor = true;
            // 
            // buttonDalroVio
            // 
            this.buttonDalroVio.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonDalroVio.Location = new System.Drawing.Point(309, 283);
            this.buttonDalroVio.Name = "buttonDalroVio";
            this.buttonDalroVio.Size = new System.Drawing.Size(125, 25);
            this.buttonDalroVio.TabIndex = 4;
            this.buttonDalroVio.Text = "DalroVio";
            this.buttonDalroVio.UseVisualStyleBackColor = true;
            // 
            // choiceGlobal
            // 
            this.choiceGlobal.AutoSize = true;
            this.choiceGlobal.Location = new System.Drawing.Point(158, 232);
            this.choiceGlobal.Name = "choiceGlobal";
            this.choiceGlobal.Size = new System.Drawing.Size(110, 17);
            this.choiceGlobal.TabIndex = 1;
            this.choiceGlobal.Text = "Toujours ce choix";
            this.choiceGlobal.UseVisualStyleBackColor = true;
            this.choiceGlobal.CheckedChanged += new System.EventHandler(this.choiceGlobal_CheckedChanged);
            // 
            // choiceCurrent
            // 
            this.choiceCurrent.AutoSize = true;
            this.choiceCurrent.Location = new System.Drawing.Point(274, 232);
            this.choiceCurrent.Name = "choiceCurrent";
            this.choiceCurrent.Size = new System.Drawing.Size(214, 17);
            this.choiceCurrent.TabIndex = 2;
            this.choiceCurrent.Text = "Toujours ce choix pour les Prescripteurs";
            this.choiceCurrent.UseVisualStyleBackColor = true;
            this.choiceCurrent.CheckedChanged += new System.EventHandler(this.choiceCurrent_CheckedChanged);
            // 
            // labelDrasalix
            // 
            this.labelDrasalix.AutoSize = true;
            this.labelDrasalix.Location = new System.Drawing.Point(12, 9);
            this.labelDrasalix.Name = "labelDrasalix";
            this.labelDrasalix.Size = new System.Drawing.Size(86, 13);
            this.labelDrasalix.TabIndex = 6;
            this.labelDrasalix.Text = "Données Drasalix";
            // 
            // labelDalroVio
            // 
            this.labelDalroVio.AutoSize = true;
            this.labelDalroVio.Location = new System.Drawing.Point(493, 9);
            this.labelDalroVio.Name = "labelDalroVio";
            this.labelDalroVio.Size = new System.Drawing.Size(106, 13);
            this.labelDalroVio.TabIndex = 7;
            this.labelDalroVio.Text = "Données DalroVio";
            // 
            // labelSelectData
            // 
            this.labelSelectData.AutoSize = true;
            this.labelSelectData.Location = new System.Drawing.Point(206, 267);
            this.labelSelectData.Name = "labelSelectData";
            this.labelSelectData.Size = new System.Drawing.Size(193, 13);
            this.labelSelectData.TabIndex = 9;
            this.labelSelectData.Text = "Séléctionnez les données à conserver :";
            // 
            // dataDalroVio
            // 
            this.dataDalroVio.Location = new System.Drawing.Point(310, 29);
            this.dataDalroVio.Multiline = true;
            this.dataDalroVio.Name = "dataDalroVio";
            this.dataDalroVio.ReadOnly = true;
            this.dataDalroVio.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.dataDalroVio.Size = new System.Drawing.Size(289, 197);
            this.dataDalroVio.TabIndex = 10;
            this.dataDalroVio.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dataDrasalix
            // 
            this.dataDrasalix.Location = new System.Drawing.Point(14, 29);
            this.dataDrasalix.Multiline = true;
            this.dataDrasalix.Name = "dataDrasalix";
            this.dataDrasalix.ReadOnly = true;
            this.dataDrasalix.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.dataDrasalix.Size = new System.Drawing.Size(289, 197);
            this.dataDrasalix.TabIndex = 11;
            this.dataDrasalix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // UserAsk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 320);
            this.Controls.Add(this.dataDrasalix);
            this.Controls.Add(this.dataDalroVio);
            this.Controls.Add(this.labelSelectData);
            this.Controls.Add(this.labelDalroVio);
            this.Controls.Add(this.labelDrasalix);
            this.Controls.Add(this.choiceCurrent);
            this.Controls.Add(this.choiceGlobal);
            this.Controls.Add(this.buttonDalroVio);
            this.Controls.Add(this.buttonDrasalix);
            this.Name = "UserAsk";
            this.Text = "Conflit de Données";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonDrasalix;
        private System.Windows.Forms.Button buttonDalroVio;
        private System.Windows.Forms.CheckBox choiceGlobal;
        private System.Windows.Forms.CheckBox choiceCurrent;
        private System.Windows.Forms.Label labelDrasalix;
        private System.Windows.Forms.Label labelDalroVio;
        private System.Windows.Forms.Label labelSelectData;
        private System.Windows.Forms.TextBox dataDalroVio;
        private System.Windows.Forms.TextBox dataDrasalix;
    }
}
