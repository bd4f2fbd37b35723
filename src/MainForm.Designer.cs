namespace WFVIEW_FOOTPEDAL
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblRadio1State = new System.Windows.Forms.Label();
            this.lblRadio2State = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BtnToolConfig = new System.Windows.Forms.ToolStripButton();
            this.lblPedalDiag = new System.Windows.Forms.Label();
            this.lblRadio2Diag = new System.Windows.Forms.Label();
            this.lblRadio1Diag = new System.Windows.Forms.Label();
            this.lblTxInhibit = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRadio1State
            // 
            this.lblRadio1State.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRadio1State.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblRadio1State.Location = new System.Drawing.Point(6, 19);
            this.lblRadio1State.Name = "lblRadio1State";
            this.lblRadio1State.Size = new System.Drawing.Size(132, 100);
            this.lblRadio1State.TabIndex = 0;
            this.lblRadio1State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRadio2State
            // 
            this.lblRadio2State.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRadio2State.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblRadio2State.Location = new System.Drawing.Point(199, 19);
            this.lblRadio2State.Name = "lblRadio2State";
            this.lblRadio2State.Size = new System.Drawing.Size(132, 100);
            this.lblRadio2State.TabIndex = 0;
            this.lblRadio2State.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblRadio1State);
            this.groupBox1.Controls.Add(this.lblRadio2State);
            this.groupBox1.Location = new System.Drawing.Point(12, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(337, 131);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Radio(s) Status";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.BtnToolConfig });
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(361, 35);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BtnToolConfig
            // 
            this.BtnToolConfig.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BtnToolConfig.AutoSize = false;
            this.BtnToolConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnToolConfig.Image = global::WFVIEW_FOOTPEDAL.Properties.Resources.configuration_icon;
            this.BtnToolConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnToolConfig.Name = "BtnToolConfig";
            this.BtnToolConfig.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.BtnToolConfig.Size = new System.Drawing.Size(32, 32);
            this.BtnToolConfig.Text = "Settings";
            // 
            // lblPedalDiag
            // 
            this.lblPedalDiag.AutoSize = true;
            this.lblPedalDiag.Location = new System.Drawing.Point(144, 19);
            this.lblPedalDiag.Name = "lblPedalDiag";
            this.lblPedalDiag.Size = new System.Drawing.Size(38, 15);
            this.lblPedalDiag.TabIndex = 8;
            this.lblPedalDiag.Text = "label1";
            // 
            // lblRadio2Diag
            // 
            this.lblRadio2Diag.AutoSize = true;
            this.lblRadio2Diag.Location = new System.Drawing.Point(144, 67);
            this.lblRadio2Diag.Name = "lblRadio2Diag";
            this.lblRadio2Diag.Size = new System.Drawing.Size(38, 15);
            this.lblRadio2Diag.TabIndex = 10;
            this.lblRadio2Diag.Text = "label3";
            // 
            // lblRadio1Diag
            // 
            this.lblRadio1Diag.AutoSize = true;
            this.lblRadio1Diag.Location = new System.Drawing.Point(144, 43);
            this.lblRadio1Diag.Name = "lblRadio1Diag";
            this.lblRadio1Diag.Size = new System.Drawing.Size(38, 15);
            this.lblRadio1Diag.TabIndex = 9;
            this.lblRadio1Diag.Text = "label1";
            // 
            // lblTxInhibit
            // 
            this.lblTxInhibit.AutoSize = true;
            this.lblTxInhibit.Location = new System.Drawing.Point(144, 92);
            this.lblTxInhibit.Name = "lblTxInhibit";
            this.lblTxInhibit.Size = new System.Drawing.Size(38, 15);
            this.lblTxInhibit.TabIndex = 11;
            this.lblTxInhibit.Text = "label3";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lblTxInhibit);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lblRadio2Diag);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lblPedalDiag);
            this.groupBox2.Controls.Add(this.lblRadio1Diag);
            this.groupBox2.Location = new System.Drawing.Point(12, 184);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 125);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "System Status";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 15);
            this.label4.TabIndex = 12;
            this.label4.Text = "TX Status";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "RADIO 2 Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "RADIO 1 Status";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 15);
            this.label1.TabIndex = 9;
            this.label1.Text = "FOOTSWITCH Hardware";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 319);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "RFS Controller by IXRELIX";
            this.groupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblRadio1State;
        private System.Windows.Forms.Label lblRadio2State;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BtnToolConfig;
        private System.Windows.Forms.Label lblPedalDiag;
        private System.Windows.Forms.Label lblRadio2Diag;
        private System.Windows.Forms.Label lblRadio1Diag;
        private System.Windows.Forms.Label lblTxInhibit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
