namespace Agilent.MSAcquisition.InstrumentCfg.Properties
{
	/// <summary>
	/// Strongly typed access to the strings in Resources.resx.
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("Agilent.MSAcquisition.InstrumentCfg.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string IDS_FAILED_TO_CONNECT_INSTRUMENT
		{
			get { return ResourceManager.GetString("IDS_FAILED_TO_CONNECT_INSTRUMENT"); }
		}
	}
}
