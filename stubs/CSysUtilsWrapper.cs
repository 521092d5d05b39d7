// Stand-in for the host system's utilities wrapper: its folders and help file, and the opening,
// saving and releasing of instrument and device driver objects. Two settings (environment
// variables) point it at this machine: PICARD_HOME, the install home (technique files, the
// device list devices.txt, the help file), and PICARD_CUSTOMER_HOME, the data home whose instr/
// folder holds the instruments.
using System;
using System.IO;
using HpChemIfc;
using HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib;

public class CSysUtilsWrapper
{
	/// <summary>
	/// The last object id handed out, so that drivers made before any is saved get distinct ids.
	/// </summary>
	private static int s_lastObjectId;

	public string GetPicardHome()
	{
		return GetHome("PICARD_HOME");
	}

	public string GetPicardCustomerHome()
	{
		return GetHome("PICARD_CUSTOMER_HOME");
	}

	public string GetPicardHelpFile()
	{
		return Path.Combine(GetPicardHome(), "help", "InstrumentCfg.chm");
	}

	/// <summary>
	/// Opens the instrument's folder, creating it when missing, and loads the instrument stored
	/// there or makes a new one.
	/// </summary>
	public void GetInstrIMO(string InstrName, int Flags, out string ErrMessage, out object Instrument)
	{
		ErrMessage = "";
		Instrument = null;
		if (GetPicardCustomerHome() == "")
		{
			ErrMessage = "PICARD_CUSTOMER_HOME is not set.";
			return;
		}
		string folder = GetInstrumentFolder(InstrName);
		Directory.CreateDirectory(folder);
		HPCLogicalInstrumentIMO instrument = new HPCLogicalInstrumentIMO(Path.Combine(folder, "instrument.xml"), Path.GetFileName(folder));
		Instrument = File.Exists(instrument.File) ? instrument.Load() : instrument;
	}

	/// <summary>
	/// An empty id makes a new driver of the type with the next free id; any other id loads the
	/// driver stored under it.
	/// </summary>
	public void GetDeviceDriverIMO(string InstrName, int TypeId, string ObjId, int Flags, out string ErrMessage, out object Driver)
	{
		ErrMessage = "";
		string folder = GetInstrumentFolder(InstrName);
		if (ObjId == "")
		{
			foreach (string file in Directory.GetFiles(folder, "dd*.xml"))
			{
				s_lastObjectId = Math.Max(s_lastObjectId, Convert.ToInt32(Path.GetFileNameWithoutExtension(file).Substring(2)));
			}
			s_lastObjectId++;
			ChemObject driver = new ChemObject(Path.Combine(folder, "dd" + s_lastObjectId + ".xml"));
			driver.Put("OBJID", s_lastObjectId);
			driver.Put("OBJREVISION", 1);
			driver.Put("OBJTYPE", TypeId);
			Driver = driver;
			return;
		}
		ChemObject stored = new ChemObject(Path.Combine(folder, "dd" + ObjId + ".xml"));
		if (!File.Exists(stored.File))
		{
			ErrMessage = "No device driver is stored under id " + ObjId + ".";
			Driver = null;
			return;
		}
		Driver = stored.Load();
	}

	public void SaveIMO(object Obj)
	{
		ChemObject stored = Obj as ChemObject;
		if (stored != null)
		{
			stored.Save();
		}
	}

	/// <summary>
	/// A released object can no longer be used; saving it was done before, if at all.
	/// </summary>
	public void ReleaseIMO(object Obj)
	{
		ChemObject released = Obj as ChemObject;
		if (released != null)
		{
			released.Released = true;
		}
	}

	/// <summary>
	/// The model that the device at the address reports: the second word of its line in the
	/// install home's devices.txt ("address model" a line), or "" when it has none.
	/// </summary>
	internal static string GetDeviceModel(string Address)
	{
		string file = Path.Combine(GetHome("PICARD_HOME"), "devices.txt");
		if (File.Exists(file))
		{
			foreach (string line in File.ReadAllLines(file))
			{
				string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 2 && words[0] == Address)
				{
					return words[1];
				}
			}
		}
		return "";
	}

	private string GetInstrumentFolder(string InstrName)
	{
		return Path.Combine(GetPicardCustomerHome(), "instr", InstrName == "" ? "default" : InstrName);
	}

	private static string GetHome(string Setting)
	{
		string home = Environment.GetEnvironmentVariable(Setting);
		if (string.IsNullOrEmpty(home))
		{
			return "";
		}
		return home.EndsWith(Path.DirectorySeparatorChar.ToString()) ? home : home + Path.DirectorySeparatorChar;
	}
}
