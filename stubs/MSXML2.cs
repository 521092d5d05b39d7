// Stand-in for the MSXML2 COM library: an XML document that gives its text as xml.
namespace MSXML2
{
	public interface IXMLDOMDocument2
	{
		string xml { get; }
	}

	public class DOMDocument60Class : System.Xml.XmlDocument, IXMLDOMDocument2
	{
		public string xml
		{
			get { return OuterXml; }
		}
	}
}
