using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using Agilent.MSAcquisition.InstrumentCfg;
using HpChemIfc;
using COLLECTIONLIBLib;
using T = INSTIFACETYPELIBLib.__MIDL___MIDL_itf_InstIFace_0000_5F_0001;

namespace InstrumentCfg.Tests
{
	/// <summary>
	/// Drives form1 as a user does, with the stand-ins on an install home and a data home made
	/// for each test; message boxes are read and closed as they show.
	/// </summary>
	public class Dialog
	{
		protected const string Success = "Instrument configured successfully.";
		protected static readonly string TechniqueKey = (string) typeof(form1).GetField("MS_TECHNIQUE_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		protected string Home;
		protected string Data;
		/// <summary>
		/// The texts of the message boxes that the last Open showed.
		/// </summary>
		protected List<string> Shown;

		protected string TechniqueFolder
		{
			get { return Path.Combine(Home, "configuration/instruments/UI"); }
		}

		protected string InstrumentFolder
		{
			get { return Path.Combine(Data, "instr/default"); }
		}

		protected string InstrumentFile
		{
			get { return Path.Combine(InstrumentFolder, "instrument.xml"); }
		}

		[SetUp]
		public void MakeHomes()
		{
			Home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			Data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			Directory.CreateDirectory(TechniqueFolder);
			WriteTechnique("QqQ", T.QqQ);
			WriteTechnique("QTOF", T.QTOF);
			WriteTechnique("TOF", T.TOF);
			File.WriteAllText(Path.Combine(Home, "devices.txt"), "127.0.0.5 QQQ-1\n");
			Environment.SetEnvironmentVariable("PICARD_HOME", Home);
			Environment.SetEnvironmentVariable("PICARD_CUSTOMER_HOME", Data);
			Registry.LocalMachine.DeleteSubKeyTree(TechniqueKey, false);
		}

		[TearDown]
		public void CloseForms()
		{
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			{
				Application.OpenForms[i].Close();
			}
		}

		protected void WriteTechnique(string name, T type)
		{
			File.WriteAllText(Path.Combine(TechniqueFolder, name + ".xml"), "<Techniques><Technique><Name>" + name + "</Name><TypeID>" + (int) type + "</TypeID></Technique></Techniques>");
		}

		protected form1 Open(params string[] args)
		{
			form1 form = new form1(args);
			Shown = Boxes(form.Show);
			return form;
		}

		/// <summary>
		/// Runs the action and returns the texts of the message boxes it showed, each closed.
		/// </summary>
		protected static List<string> Boxes(Action action)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form box in Application.OpenForms)
				{
					if (box.GetType().Name == "MessageBoxForm")
					{
						texts.Add((string) box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
						box.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Dispose();
			}
			return texts;
		}

		protected static List<string> Press(Form form, string button)
		{
			return Boxes(Get<Button>(form, button).PerformClick);
		}

		protected static C Get<C>(Form form, string name) where C : Control
		{
			return (C) form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Checks the device's box and types into its text box.
		/// </summary>
		protected static TextBox Check(Form form, string checkBox, string textBox, string text)
		{
			Get<CheckBox>(form, checkBox).Checked = true;
			TextBox box = Get<TextBox>(form, textBox);
			box.Text = text;
			return box;
		}

		protected static void Choose(Form form, string kind, string address)
		{
			Get<RadioButton>(form, "radioButton" + kind).Checked = true;
			Get<TextBox>(form, "textBoxIP" + kind).Text = address;
		}

		/// <summary>
		/// Moves the focus into the box and out of it again.
		/// </summary>
		protected static void Leave(Form form, Control box)
		{
			form.ActiveControl = box;
			form.ActiveControl = Get<TextBox>(form, "textBoxInstName");
		}

		protected static object Field(Form form, string name)
		{
			return typeof(form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		protected static string ErrorOf(Form form, Control box)
		{
			return ((ErrorProvider) Field(form, "errorProvider1")).GetError(box);
		}

		protected static object Registered(string name)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(TechniqueKey);
			return key == null ? null : key.GetValue(name);
		}

		/// <summary>
		/// Stores an instrument whose Device keys name drivers of these types at 127.0.0.5, as an
		/// earlier configuration left it; without drivers only the keys are stored.
		/// </summary>
		protected static void Store(bool withDrivers, params T[] types)
		{
			CSysUtilsWrapper utils = new CSysUtilsWrapper();
			object instrument;
			object driver;
			string message;
			utils.GetInstrIMO("", 0, out message, out instrument);
			foreach (T type in types)
			{
				utils.GetDeviceDriverIMO("", (int) type, "", 0, out message, out driver);
				IChemDataAccess attributes = (IChemDataAccess) driver;
				object address = "127.0.0.5";
				attributes.Add(0, "reg[configuration].obj[1].ndr[LinkAddress]", "NDR_STRING_CODE", 0);
				attributes.Set(0, "reg[configuration].obj[1].ndr[LinkAddress]", "VARIANT", 0, ref address);
				((IChemDBCollection) instrument).Add("Device", attributes.Get("OBJID", "VARIANT") + ":1:" + (int) type);
				if (withDrivers)
				{
					utils.SaveIMO(driver);
				}
			}
			utils.SaveIMO(instrument);
		}

		/// <summary>
		/// The type part of each Device key of the stored instrument.
		/// </summary>
		protected static List<string> StoredTypes()
		{
			object instrument;
			string message;
			new CSysUtilsWrapper().GetInstrIMO("", 0, out message, out instrument);
			List<string> types = new List<string>();
			foreach (object key in (Array) ((IChemDBCollection) instrument).All("Device"))
			{
				types.Add(key.ToString().Split(':')[2]);
			}
			return types;
		}
	}
}
