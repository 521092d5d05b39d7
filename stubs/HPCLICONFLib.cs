// Stand-in for the host system's HPCLICONFLib COM library: a configuration session over a logical
// instrument. It starts by clearing the instrument's relations and Device keys, so that only the
// devices that the caller relates again belong to the new configuration.
using HpChemIfc;
using HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib;

namespace HPCLICONFLib
{
	public interface HpcLIConf
	{
		void InitObject(_ComstubDLL LogicalInstrument, ref object RelatedObjects, string AppName);
		void Save(bool Commit);
		void ShutDown(bool Save, bool Release);
	}

	public class HpcLIConfClass : HpcLIConf
	{
		private HPCLogicalInstrumentIMO m_instrument;

		public void InitObject(_ComstubDLL LogicalInstrument, ref object RelatedObjects, string AppName)
		{
			m_instrument = (HPCLogicalInstrumentIMO) LogicalInstrument;
			m_instrument.Clear();
		}

		public void Save(bool Commit)
		{
			m_instrument.Save();
		}

		public void ShutDown(bool Save, bool Release)
		{
			m_instrument = null;
		}
	}
}
