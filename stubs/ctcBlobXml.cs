// Stand-in for the CTC autosampler's ctcBlobXml COM library: it saves a configuration document
// as an XML file, named after its document type, into a folder.
using System.IO;

namespace ctcBlobXml
{
	public enum docType
	{
		xDTP
	}

	public class cxmlHandlerClass
	{
		public void SaveXML(docType Type, string Folder, ref MSXML2.IXMLDOMDocument2 Document, string Reserved)
		{
			File.WriteAllText(Path.Combine(Folder, Type + ".xml"), Document.xml);
		}
	}
}
