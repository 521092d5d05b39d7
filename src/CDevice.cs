namespace Agilent.MSAcquisition.InstrumentCfg
{
	/// <summary>
	/// A device driver of the instrument, cached by form1 under its "id:rev:type" key.
	/// </summary>
	public class CDevice
	{
		public HpChemIfc.IChemDataAccess DataAccess;
	}
}
