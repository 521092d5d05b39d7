// Stand-in for the CTC autosampler's configuration ActiveX control. It derives from Control, not
// AxHost: Mono has no ActiveX. Its configuration is an XML document holding the COM port and the
// destination folder.
using System.Windows.Forms;

namespace AxctcConfig
{
	public class AxctlConfig : Control
	{
		public int ComPort { get; set; }
		public string DestPathName { get; set; }

		public MSXML2.IXMLDOMDocument2 Config
		{
			get
			{
				MSXML2.DOMDocument60Class document = new MSXML2.DOMDocument60Class();
				System.Xml.XmlElement root = document.CreateElement("ctcConfig");
				document.AppendChild(root).AppendChild(document.CreateElement("ComPort")).InnerText = ComPort.ToString();
				root.AppendChild(document.CreateElement("DestPathName")).InnerText = DestPathName;
				return document;
			}
		}
	}
}
