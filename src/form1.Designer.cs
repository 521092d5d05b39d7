using System.Windows.Forms;

namespace Agilent.MSAcquisition.InstrumentCfg
{
	partial class form1
	{

    #region Windows Form Designer generated code
    // Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(form1));
      this.groupBoxMain = new System.Windows.Forms.GroupBox();
      this.textBoxCOMPortCTC = new System.Windows.Forms.TextBox();
      this.checkBoxCTC = new System.Windows.Forms.CheckBox();
      this.textBoxIPADC = new System.Windows.Forms.TextBox();
      this.checkBoxADC = new System.Windows.Forms.CheckBox();
      this.textBoxIPLC = new System.Windows.Forms.TextBox();
      this.checkBoxLC = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.textBoxIPTOF = new System.Windows.Forms.TextBox();
      this.textBoxIPQTOF = new System.Windows.Forms.TextBox();
      this.textBoxIPQqQ = new System.Windows.Forms.TextBox();
      this.radioButtonTOF = new System.Windows.Forms.RadioButton();
      this.radioButtonQTOF = new System.Windows.Forms.RadioButton();
      this.radioButtonQqQ = new System.Windows.Forms.RadioButton();
      this.textBoxInstName = new System.Windows.Forms.TextBox();
      this.lblInstName = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.groupBoxMain.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxMain
      // 
      resources.ApplyResources(this.groupBoxMain, "groupBoxMain");
      this.groupBoxMain.Controls.Add(this.textBoxCOMPortCTC);
      this.groupBoxMain.Controls.Add(this.checkBoxCTC);
      this.groupBoxMain.Controls.Add(this.textBoxIPADC);
      this.groupBoxMain.Controls.Add(this.checkBoxADC);
      this.groupBoxMain.Controls.Add(this.textBoxIPLC);
      this.groupBoxMain.Controls.Add(this.checkBoxLC);
      this.groupBoxMain.Controls.Add(this.groupBox1);
      this.groupBoxMain.Controls.Add(this.textBoxInstName);
      this.groupBoxMain.Controls.Add(this.lblInstName);
      this.groupBoxMain.Name = "groupBoxMain";
      this.groupBoxMain.TabStop = false;
      // 
      // textBoxCOMPortCTC
      // 
      resources.ApplyResources(this.textBoxCOMPortCTC, "textBoxCOMPortCTC");
      this.textBoxCOMPortCTC.Name = "textBoxCOMPortCTC";
      this.textBoxCOMPortCTC.Leave += new System.EventHandler(this.textBoxCOMPortCTC_Leave);
      // 
      // checkBoxCTC
      // 
      resources.ApplyResources(this.checkBoxCTC, "checkBoxCTC");
      this.checkBoxCTC.Name = "checkBoxCTC";
      this.checkBoxCTC.UseVisualStyleBackColor = true;
      this.checkBoxCTC.CheckedChanged += new System.EventHandler(this.checkBoxCTC_CheckedChanged);
      // 
      // textBoxIPADC
      // 
      resources.ApplyResources(this.textBoxIPADC, "textBoxIPADC");
      this.textBoxIPADC.Name = "textBoxIPADC";
      this.textBoxIPADC.Leave += new System.EventHandler(this.textBoxIPADC_Leave);
      // 
      // checkBoxADC
      // 
      resources.ApplyResources(this.checkBoxADC, "checkBoxADC");
      this.checkBoxADC.Name = "checkBoxADC";
      this.checkBoxADC.UseVisualStyleBackColor = true;
      this.checkBoxADC.CheckedChanged += new System.EventHandler(this.checkBoxADC_CheckedChanged);
      // 
      // textBoxIPLC
      // 
      resources.ApplyResources(this.textBoxIPLC, "textBoxIPLC");
      this.textBoxIPLC.Name = "textBoxIPLC";
      this.textBoxIPLC.Leave += new System.EventHandler(this.textBoxIPLC_Leave);
      // 
      // checkBoxLC
      // 
      resources.ApplyResources(this.checkBoxLC, "checkBoxLC");
      this.checkBoxLC.Name = "checkBoxLC";
      this.checkBoxLC.UseVisualStyleBackColor = true;
      this.checkBoxLC.CheckedChanged += new System.EventHandler(this.checkBoxLC_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.textBoxIPTOF);
      this.groupBox1.Controls.Add(this.textBoxIPQTOF);
      this.groupBox1.Controls.Add(this.textBoxIPQqQ);
      this.groupBox1.Controls.Add(this.radioButtonTOF);
      this.groupBox1.Controls.Add(this.radioButtonQTOF);
      this.groupBox1.Controls.Add(this.radioButtonQqQ);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // textBoxIPTOF
      // 
      resources.ApplyResources(this.textBoxIPTOF, "textBoxIPTOF");
      this.textBoxIPTOF.Name = "textBoxIPTOF";
      this.helpProvider1.SetShowHelp(this.textBoxIPTOF, ((bool)(resources.GetObject("textBoxIPTOF.ShowHelp"))));
      this.textBoxIPTOF.Leave += new System.EventHandler(this.textBoxIPTOF_Leave);
      // 
      // textBoxIPQTOF
      // 
      resources.ApplyResources(this.textBoxIPQTOF, "textBoxIPQTOF");
      this.textBoxIPQTOF.Name = "textBoxIPQTOF";
      this.textBoxIPQTOF.Leave += new System.EventHandler(this.textBoxIPQTOF_Leave);
      // 
      // textBoxIPQqQ
      // 
      resources.ApplyResources(this.textBoxIPQqQ, "textBoxIPQqQ");
      this.textBoxIPQqQ.Name = "textBoxIPQqQ";
      this.textBoxIPQqQ.Leave += new System.EventHandler(this.textBoxIPQqQ_Leave);
      // 
      // radioButtonTOF
      // 
      resources.ApplyResources(this.radioButtonTOF, "radioButtonTOF");
      this.radioButtonTOF.Name = "radioButtonTOF";
      this.radioButtonTOF.UseVisualStyleBackColor = true;
      this.radioButtonTOF.CheckedChanged += new System.EventHandler(this.radioButtonTOF_CheckedChanged);
      // 
      // radioButtonQTOF
      // 
      resources.ApplyResources(this.radioButtonQTOF, "radioButtonQTOF");
      this.radioButtonQTOF.Name = "radioButtonQTOF";
      this.radioButtonQTOF.UseVisualStyleBackColor = true;
      this.radioButtonQTOF.CheckedChanged += new System.EventHandler(this.radioButtonQTOF_CheckedChanged);
      // 
      // radioButtonQqQ
      // 
      resources.ApplyResources(this.radioButtonQqQ, "radioButtonQqQ");
      this.radioButtonQqQ.Name = "radioButtonQqQ";
      this.radioButtonQqQ.UseVisualStyleBackColor = true;
      this.radioButtonQqQ.CheckedChanged += new System.EventHandler(this.radioButtonQqQ_CheckedChanged);
      // 
      // textBoxInstName
      // 
      resources.ApplyResources(this.textBoxInstName, "textBoxInstName");
      this.textBoxInstName.Name = "textBoxInstName";
      // 
      // lblInstName
      // 
      resources.ApplyResources(this.lblInstName, "lblInstName");
      this.lblInstName.Name = "lblInstName";
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // progressBar1
      // 
      this.progressBar1.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.progressBar1, "progressBar1");
      this.progressBar1.Name = "progressBar1";
      // 
      // errorProvider1
      // 
      this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.errorProvider1.ContainerControl = this;
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
      this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
      this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // form1
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.CancelButton = this.buttonCancel;
      this.ContextMenuStrip = this.contextMenuStrip1;
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.groupBoxMain);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "form1";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
      this.Load += new System.EventHandler(this.form1_Load);
      this.groupBoxMain.ResumeLayout(false);
      this.groupBoxMain.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);

		}
    #endregion

    private GroupBox groupBoxMain;
		private TextBox textBoxIPADC;
		private CheckBox checkBoxADC;
		private TextBox textBoxIPLC;
		private CheckBox checkBoxLC;
		private GroupBox groupBox1;
		private TextBox textBoxIPTOF;
		private TextBox textBoxIPQTOF;
		private TextBox textBoxIPQqQ;
		private RadioButton radioButtonTOF;
		private RadioButton radioButtonQTOF;
		private RadioButton radioButtonQqQ;
		private TextBox textBoxInstName;
		private Label lblInstName;
		private Button buttonOK;
		private Button buttonCancel;
		private TextBox textBoxCOMPortCTC;
		private CheckBox checkBoxCTC;
		private ProgressBar progressBar1;
		private ToolTip toolTip1;
		private ErrorProvider errorProvider1;
		private HelpProvider helpProvider1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItem1;

	}

} // namespace Agilent.MSAcquisition.InstrumentCfg
