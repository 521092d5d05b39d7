// Stand-in for the host system's HpChemIfc COM library: the attribute access that every instrument
// and device driver object offers. ChemObject is the stand-in's own driver object: its attributes
// are kept by name (names compare without case) and written as XML into the instrument folder; the
// model of the device at its link address comes from the stand-in device list. Once released, an
// object refuses to be used, as a released COM object does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace HpChemIfc
{
	public interface _ComstubDLL
	{
	}

	public interface IChemDataAccess
	{
		object Get(string LocStr, string Type, int Flags = 0);
		void Set(int Reserved, string LocStr, string Type, int Flags, ref object Value);
		void Add(int Reserved, string LocStr, string TypeCode, int Flags);
	}

	public class ChemObject : IChemDataAccess, _ComstubDLL
	{
		private readonly Dictionary<string, object> m_attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// The file in the instrument folder that Save writes and Load reads.
		/// </summary>
		internal string File;
		internal bool Released;

		internal ChemObject(string file)
		{
			File = file;
		}

		/// <summary>
		/// [LocalComponentModel] is not stored: it is the model that the device at the driver's
		/// link address reports, taken from the stand-in device list.
		/// </summary>
		public object Get(string LocStr, string Type, int Flags = 0)
		{
			CheckNotReleased();
			if (string.Equals(LocStr, "[LocalComponentModel]", StringComparison.OrdinalIgnoreCase))
			{
				return CSysUtilsWrapper.GetDeviceModel(Get("reg[configuration].obj[1].ndr[LinkAddress]", Type).ToString());
			}
			object value;
			if (!m_attributes.TryGetValue(LocStr, out value))
			{
				throw new ArgumentException("Attribute not found: " + LocStr);
			}
			return value;
		}

		public void Set(int Reserved, string LocStr, string Type, int Flags, ref object Value)
		{
			CheckNotReleased();
			if (!m_attributes.ContainsKey(LocStr))
			{
				throw new ArgumentException("Attribute not found: " + LocStr);
			}
			m_attributes[LocStr] = Value;
		}

		public void Add(int Reserved, string LocStr, string TypeCode, int Flags)
		{
			CheckNotReleased();
			m_attributes[LocStr] = TypeCode == "NDR_DOUBLE_CODE" ? (object) 0d : "";
		}

		private void CheckNotReleased()
		{
			if (Released)
			{
				throw new InvalidComObjectException("The object has been released and cannot be used.");
			}
		}

		internal void Put(string name, object value)
		{
			m_attributes[name] = value;
		}

		/// <summary>
		/// Each attribute is written with its type code, so a double is read back as a double.
		/// </summary>
		internal virtual XElement ToXml()
		{
			XElement root = new XElement("object");
			foreach (KeyValuePair<string, object> attribute in m_attributes)
			{
				root.Add(new XElement("attribute", new XAttribute("name", attribute.Key), new XAttribute("type", Convert.GetTypeCode(attribute.Value)), Convert.ToString(attribute.Value, CultureInfo.InvariantCulture)));
			}
			return root;
		}

		internal virtual void FromXml(XElement root)
		{
			foreach (XElement attribute in root.Elements("attribute"))
			{
				TypeCode type = (TypeCode) Enum.Parse(typeof(TypeCode), (string) attribute.Attribute("type"));
				m_attributes[(string) attribute.Attribute("name")] = Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture);
			}
		}

		internal void Save()
		{
			ToXml().Save(File);
		}

		internal ChemObject Load()
		{
			FromXml(XElement.Load(File));
			return this;
		}
	}
}
