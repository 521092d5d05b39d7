// Stand-in for the host system's HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib COM library: the logical
// instrument object. Besides its attributes it keeps the drivers related to it and named
// collections (the "Device" keys); the collections are saved with it, the relations are not.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using HpChemIfc;

namespace HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib
{
	public class HPCLogicalInstrumentIMO : ChemObject, INSTIFACETYPELIBLib.IChemDevices, COLLECTIONLIBLib.IChemDBCollection
	{
		private readonly List<_ComstubDLL> m_devices = new List<_ComstubDLL>();
		private readonly Dictionary<string, List<object>> m_collections = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// A new instrument has the attributes that a configuration sets, named after its folder.
		/// </summary>
		internal HPCLogicalInstrumentIMO(string file, string name) : base(file)
		{
			Put("instrument_id", "");
			Put("instrument_name", name);
			Put("config_dt", "");
			Put("server_id", 0);
			Put("server_revision", 0);
			Put("server_type", 0);
			Put("reg[Configuration].obj[1].ndr[ndr[InstrumentAbstraction]]", "");
		}

		public void Add(_ComstubDLL Device)
		{
			m_devices.Add(Device);
		}

		public void Add(string Name, object Value)
		{
			if (!m_collections.ContainsKey(Name))
			{
				m_collections[Name] = new List<object>();
			}
			m_collections[Name].Add(Value);
		}

		public object All(string Name)
		{
			List<object> values;
			return m_collections.TryGetValue(Name, out values) ? values.ToArray() : new object[0];
		}

		/// <summary>
		/// Drops every relation and collection; a configuration session starts with this.
		/// </summary>
		internal void Clear()
		{
			m_devices.Clear();
			m_collections.Clear();
		}

		internal override XElement ToXml()
		{
			XElement root = base.ToXml();
			foreach (KeyValuePair<string, List<object>> collection in m_collections)
			{
				foreach (object value in collection.Value)
				{
					root.Add(new XElement("item", new XAttribute("collection", collection.Key), value));
				}
			}
			return root;
		}

		internal override void FromXml(XElement root)
		{
			base.FromXml(root);
			foreach (XElement item in root.Elements("item"))
			{
				Add((string) item.Attribute("collection"), item.Value);
			}
		}
	}
}
