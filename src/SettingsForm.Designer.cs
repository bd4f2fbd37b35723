namespace WFVIEW_FOOTPEDAL
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblComPort = new System.Windows.Forms.Label();
            this.tbComPort = new System.Windows.Forms.TextBox();
            this.chkRtsEnable = new System.Windows.Forms.CheckBox();
            this.chkDtrEnable = new System.Windows.Forms.CheckBox();
            this.lblPollMs = new System.Windows.Forms.Label();
            this.nudPollMs = new System.Windows.Forms.NumericUpDown();
            this.lblDebounceMs = new System.Windows.Forms.Label();
            this.nudDebounceMs = new System.Windows.Forms.NumericUpDown();
            this.lblLineEnding = new System.Windows.Forms.Label();
            this.cmbLineEnding = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tbName1 = new System.Windows.Forms.TextBox();
            this.tbName2 = new System.Windows.Forms.TextBox();
            this.chkEnabled1 = new System.Windows.Forms.CheckBox();
            this.chkEnabled2 = new System.Windows.Forms.CheckBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.tbHost1 = new System.Windows.Forms.TextBox();
            this.tbHost2 = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.nudPort1 = new System.Windows.Forms.NumericUpDown();
            this.nudPort2 = new System.Windows.Forms.NumericUpDown();
            this.lblPedal = new System.Windows.Forms.Label();
            this.cmbPedal1 = new System.Windows.Forms.ComboBox();
            this.cmbPedal2 = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPollMs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDebounceMs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblComPort
            // 
            this.lblComPort.Location = new System.Drawing.Point(12, 15);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(115, 15);
            this.lblComPort.TabIndex = 0;
            this.lblComPort.AutoSize = true;
            this.lblComPort.Text = "Pedal COM port";
            // 
            // tbComPort
            // 
            this.tbComPort.Location = new System.Drawing.Point(130, 12);
            this.tbComPort.Name = "tbComPort";
            this.tbComPort.Size = new System.Drawing.Size(210, 23);
            this.tbComPort.TabIndex = 1;
            // 
            // chkRtsEnable
            // 
            this.chkRtsEnable.Location = new System.Drawing.Point(130, 41);
            this.chkRtsEnable.Name = "chkRtsEnable";
            this.chkRtsEnable.Size = new System.Drawing.Size(100, 19);
            this.chkRtsEnable.TabIndex = 2;
            this.chkRtsEnable.Text = "RTS enable";
            // 
            // chkDtrEnable
            // 
            this.chkDtrEnable.Location = new System.Drawing.Point(240, 41);
            this.chkDtrEnable.Name = "chkDtrEnable";
            this.chkDtrEnable.Size = new System.Drawing.Size(100, 19);
            this.chkDtrEnable.TabIndex = 3;
            this.chkDtrEnable.Text = "DTR enable";
            // 
            // lblPollMs
            // 
            this.lblPollMs.Location = new System.Drawing.Point(12, 73);
            this.lblPollMs.Name = "lblPollMs";
            this.lblPollMs.Size = new System.Drawing.Size(115, 15);
            this.lblPollMs.TabIndex = 0;
            this.lblPollMs.AutoSize = true;
            this.lblPollMs.Text = "Poll (ms)";
            // 
            // nudPollMs
            // 
            this.nudPollMs.Location = new System.Drawing.Point(130, 70);
            this.nudPollMs.Name = "nudPollMs";
            this.nudPollMs.Size = new System.Drawing.Size(100, 23);
            this.nudPollMs.TabIndex = 4;
            this.nudPollMs.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudPollMs.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // lblDebounceMs
            // 
            this.lblDebounceMs.Location = new System.Drawing.Point(12, 102);
            this.lblDebounceMs.Name = "lblDebounceMs";
            this.lblDebounceMs.Size = new System.Drawing.Size(115, 15);
            this.lblDebounceMs.TabIndex = 0;
            this.lblDebounceMs.AutoSize = true;
            this.lblDebounceMs.Text = "Pedal debounce (ms)";
            // 
            // nudDebounceMs
            // 
            this.nudDebounceMs.Location = new System.Drawing.Point(130, 99);
            this.nudDebounceMs.Name = "nudDebounceMs";
            this.nudDebounceMs.Size = new System.Drawing.Size(100, 23);
            this.nudDebounceMs.TabIndex = 5;
            this.nudDebounceMs.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.nudDebounceMs.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lblLineEnding
            // 
            this.lblLineEnding.Location = new System.Drawing.Point(12, 131);
            this.lblLineEnding.Name = "lblLineEnding";
            this.lblLineEnding.Size = new System.Drawing.Size(115, 15);
            this.lblLineEnding.TabIndex = 0;
            this.lblLineEnding.AutoSize = true;
            this.lblLineEnding.Text = "rigctl line ending";
            // 
            // cmbLineEnding
            // 
            this.cmbLineEnding.Location = new System.Drawing.Point(130, 128);
            this.cmbLineEnding.Name = "cmbLineEnding";
            this.cmbLineEnding.Size = new System.Drawing.Size(100, 23);
            this.cmbLineEnding.TabIndex = 6;
            this.cmbLineEnding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineEnding.Items.AddRange(new object[] { "none", "\\n", "\\r", "\\r\\n" });
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 173);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(115, 15);
            this.lblName.TabIndex = 0;
            this.lblName.AutoSize = true;
            this.lblName.Text = "Radio name";
            // 
            // tbName1
            // 
            this.tbName1.Location = new System.Drawing.Point(130, 170);
            this.tbName1.Name = "tbName1";
            this.tbName1.Size = new System.Drawing.Size(100, 23);
            this.tbName1.TabIndex = 7;
            // 
            // tbName2
            // 
            this.tbName2.Location = new System.Drawing.Point(240, 170);
            this.tbName2.Name = "tbName2";
            this.tbName2.Size = new System.Drawing.Size(100, 23);
            this.tbName2.TabIndex = 12;
            // 
            // chkEnabled1
            // 
            this.chkEnabled1.Location = new System.Drawing.Point(130, 199);
            this.chkEnabled1.Name = "chkEnabled1";
            this.chkEnabled1.Size = new System.Drawing.Size(100, 19);
            this.chkEnabled1.TabIndex = 8;
            this.chkEnabled1.Text = "Enabled";
            // 
            // chkEnabled2
            // 
            this.chkEnabled2.Location = new System.Drawing.Point(240, 199);
            this.chkEnabled2.Name = "chkEnabled2";
            this.chkEnabled2.Size = new System.Drawing.Size(100, 19);
            this.chkEnabled2.TabIndex = 13;
            this.chkEnabled2.Text = "Enabled";
            // 
            // lblHost
            // 
            this.lblHost.Location = new System.Drawing.Point(12, 231);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(115, 15);
            this.lblHost.TabIndex = 0;
            this.lblHost.AutoSize = true;
            this.lblHost.Text = "Host";
            // 
            // tbHost1
            // 
            this.tbHost1.Location = new System.Drawing.Point(130, 228);
            this.tbHost1.Name = "tbHost1";
            this.tbHost1.Size = new System.Drawing.Size(100, 23);
            this.tbHost1.TabIndex = 9;
            // 
            // tbHost2
            // 
            this.tbHost2.Location = new System.Drawing.Point(240, 228);
            this.tbHost2.Name = "tbHost2";
            this.tbHost2.Size = new System.Drawing.Size(100, 23);
            this.tbHost2.TabIndex = 14;
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(12, 260);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(115, 15);
            this.lblPort.TabIndex = 0;
            this.lblPort.AutoSize = true;
            this.lblPort.Text = "Port";
            // 
            // nudPort1
            // 
            this.nudPort1.Location = new System.Drawing.Point(130, 257);
            this.nudPort1.Name = "nudPort1";
            this.nudPort1.Size = new System.Drawing.Size(100, 23);
            this.nudPort1.TabIndex = 10;
            this.nudPort1.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudPort2
            // 
            this.nudPort2.Location = new System.Drawing.Point(240, 257);
            this.nudPort2.Name = "nudPort2";
            this.nudPort2.Size = new System.Drawing.Size(100, 23);
            this.nudPort2.TabIndex = 15;
            this.nudPort2.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblPedal
            // 
            this.lblPedal.Location = new System.Drawing.Point(12, 289);
            this.lblPedal.Name = "lblPedal";
            this.lblPedal.Size = new System.Drawing.Size(115, 15);
            this.lblPedal.TabIndex = 0;
            this.lblPedal.AutoSize = true;
            this.lblPedal.Text = "Pedal";
            // 
            // cmbPedal1
            // 
            this.cmbPedal1.Location = new System.Drawing.Point(130, 286);
            this.cmbPedal1.Name = "cmbPedal1";
            this.cmbPedal1.Size = new System.Drawing.Size(100, 23);
            this.cmbPedal1.TabIndex = 11;
            this.cmbPedal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPedal1.Items.AddRange(new object[] { "1 - Red", "2 - Black" });
            // 
            // cmbPedal2
            // 
            this.cmbPedal2.Location = new System.Drawing.Point(240, 286);
            this.cmbPedal2.Name = "cmbPedal2";
            this.cmbPedal2.Size = new System.Drawing.Size(100, 23);
            this.cmbPedal2.TabIndex = 16;
            this.cmbPedal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPedal2.Items.AddRange(new object[] { "1 - Red", "2 - Black" });
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(184, 327);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 17;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(265, 327);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Cancel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(352, 364);
            this.Controls.Add(this.lblComPort);
            this.Controls.Add(this.tbComPort);
            this.Controls.Add(this.chkRtsEnable);
            this.Controls.Add(this.chkDtrEnable);
            this.Controls.Add(this.lblPollMs);
            this.Controls.Add(this.nudPollMs);
            this.Controls.Add(this.lblDebounceMs);
            this.Controls.Add(this.nudDebounceMs);
            this.Controls.Add(this.lblLineEnding);
            this.Controls.Add(this.cmbLineEnding);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName1);
            this.Controls.Add(this.tbName2);
            this.Controls.Add(this.chkEnabled1);
            this.Controls.Add(this.chkEnabled2);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.tbHost1);
            this.Controls.Add(this.tbHost2);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.nudPort1);
            this.Controls.Add(this.nudPort2);
            this.Controls.Add(this.lblPedal);
            this.Controls.Add(this.cmbPedal1);
            this.Controls.Add(this.cmbPedal2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudPollMs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDebounceMs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblComPort;
        private System.Windows.Forms.TextBox tbComPort;
        private System.Windows.Forms.CheckBox chkRtsEnable;
        private System.Windows.Forms.CheckBox chkDtrEnable;
        private System.Windows.Forms.Label lblPollMs;
        private System.Windows.Forms.NumericUpDown nudPollMs;
        private System.Windows.Forms.Label lblDebounceMs;
        private System.Windows.Forms.NumericUpDown nudDebounceMs;
        private System.Windows.Forms.Label lblLineEnding;
        private System.Windows.Forms.ComboBox cmbLineEnding;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName1;
        private System.Windows.Forms.TextBox tbName2;
        private System.Windows.Forms.CheckBox chkEnabled1;
        private System.Windows.Forms.CheckBox chkEnabled2;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox tbHost1;
        private System.Windows.Forms.TextBox tbHost2;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown nudPort1;
        private System.Windows.Forms.NumericUpDown nudPort2;
        private System.Windows.Forms.Label lblPedal;
        private System.Windows.Forms.ComboBox cmbPedal1;
        private System.Windows.Forms.ComboBox cmbPedal2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
