using System;
using System.Windows.Forms;

namespace Agilent.MSAcquisition.InstrumentCfg
{
	static class Program
	{
		/// <summary>
		/// Opens the dialog with the command line, whose switches form1 reads.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new form1(args));
		}
	}
}
