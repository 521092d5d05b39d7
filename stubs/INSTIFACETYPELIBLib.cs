// Stand-in for the host system's INSTIFACETYPELIBLib COM library: the device type ids (values of
// this stand-in's own choosing; the technique files in home/ use the same) and the relation of
// device drivers to an instrument.
namespace INSTIFACETYPELIBLib
{
	public enum __MIDL___MIDL_itf_InstIFace_0000_5F_0001
	{
		Invalid = 0,
		InvalidMSDevice = 1,
		TOF = 2,
		QTOF = 3,
		QqQ = 4,
		Agilent1100Device = 5,
		Agilent35900Device = 6,
		CTCPAL_COMPORT = 7
	}

	public interface IChemDevices
	{
		void Add(HpChemIfc._ComstubDLL Device);
	}
}
