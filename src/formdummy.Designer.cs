namespace Agilent.MSAcquisition.InstrumentCfg
{
	partial class formdummy
	{
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.axctlConfig1 = new AxctcConfig.AxctlConfig();
			this.SuspendLayout();
			// 
			// axctlConfig1
			// 
			this.axctlConfig1.Name = "axctlConfig1";
			// 
			// formdummy
			// 
			this.Controls.Add(this.axctlConfig1);
			this.Name = "formdummy";
			this.ResumeLayout(false);

		}
		#endregion

		public AxctcConfig.AxctlConfig axctlConfig1;
	}
}
