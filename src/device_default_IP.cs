namespace Agilent.MSAcquisition.InstrumentCfg
{
	/// <summary>
	/// What form1 shows for a device that the instrument does not hold: private addresses that
	/// nothing contacts until the device is checked and OK pressed, and the first COM port.
	/// </summary>
	public static class device_default_IP
	{
		public const string LC_IP = "192.168.254.11";
		public const string ADC_IP = "192.168.254.12";
		public const string TOF_IP = "192.168.254.1";
		public const string QTOF_IP = "192.168.254.2";
		public const string QQQ_IP = "192.168.254.3";
		public const string CTC_COMPORT = "1";
	}
}
