using System.Windows.Forms;

namespace Agilent.MSAcquisition.InstrumentCfg
{
	/// <summary>
	/// Never shown: it hosts the CTC configuration control, which form1 takes from axctlConfig1.
	/// </summary>
	public partial class formdummy : Form
	{
		public formdummy()
		{
			InitializeComponent();
		}
	}
}
