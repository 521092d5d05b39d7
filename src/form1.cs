/*
 * Runs a setup dialog that edits one logical instrument's configuration. On load it reads
 * technique XML files to decide which spectrometer choices are allowed, opens the logical
 * instrument object and the device drivers it already lists, and fills the controls from their
 * stored attributes. On OK it validates the addresses and COM port, then configures the MS, LC,
 * ADC and CTC devices in that order, stopping at the first failure. Each device driver object gets
 * its attributes and is related to the logical instrument under an "id:rev:type" key; Tokenize
 * later splits keys of that form. On success it writes the technique name to the registry, then
 * saves and releases every object; on failure it releases them without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;
using HpChemIfc;
using HPCLICONFLib;
using INSTIFACETYPELIBLib;
using ctcBlobXml;

namespace Agilent.MSAcquisition.InstrumentCfg
{
	public partial class form1 : Form
	{
		/// <summary>
		/// Subkey of HKEY_CLASSES_ROOT whose default value SetHostKey and GetHostKey write and
		/// read.
		/// </summary>
		private const string TOFDD_HOST_REGISTRY_KEY = "CLSID\\{E7778381-9D04-11D3-97E2-0060B0FB9812}\\Host";
		/// <summary>
		/// HKEY_LOCAL_MACHINE key holding ConfiguredMSDevice, the technique name of the chosen
		/// spectrometer, and for QqQ also ConfiguredMSModel.
		/// </summary>
		private const string MS_TECHNIQUE_KEY = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq";
		/// <summary>
		/// Type codes passed to Add when SetLocStrValueinDOPIMO has to create an attribute that
		/// does not exist yet on a device object.
		/// </summary>
		private const string GUID_NDR_DOUBLE_CODE = "NDR_DOUBLE_CODE";
		private const string GUID_NDR_STRING_CODE = "NDR_STRING_CODE";
		private const string GUID_NDR_DATE_CODE = "NDR_DATE_CODE";
		/// <summary>
		/// Path pieces joined onto the home folders returned by the wrapper, such as home +
		/// "configuration\\instruments\\UI\\" for the technique files and customer home +
		/// "instr\\default" for the instrument location.
		/// </summary>
		private const string AGTPIC_SYS_INSTRUMENT_ROOT_DIR = "instr\\";
		private const string AGTPIC_SYS_DEFAULT_INSTRUMENT = "default";
		private const string AGTPIC_SYS_CONFIGURATION_DIR = "configuration\\";
		private const string AGTPIC_SYS_CONFIG_INSTRUMENT_DIR = "instruments\\";
		private const string AGTPIC_SYS_UI_DIR = "UI\\";
		/// <summary>
		/// Application name handed to HpcLIConf.InitObject; APPNAME below is only the message box
		/// caption.
		/// </summary>
		private const string MSSCICAPPNAME = "MassHunter\\Workstation\\Acq";
		private const string APPNAME = "Instrument Configuration";
		/// <summary>
		/// Passed to the help provider as a topic id, because the navigator is set to
		/// HelpNavigator.TopicId.
		/// </summary>
		private const string HLP_INSTR_CONFIG_INSTR_DETAILS = "56160";

		/// <summary>
		/// Set by the radio button handlers only when a button becomes checked; it keeps its last
		/// value when all are cleared, and SaveConfig uses it only when an MS device object was
		/// produced.
		/// </summary>
		private long m_msTypeID;
		/// <summary>
		/// Cached by IsCTCInstalled after the first success, so the autosampler objects are created
		/// once per dialog.
		/// </summary>
		private AxctcConfig.AxctlConfig m_ctlConfig;
		private ctcBlobXml.cxmlHandlerClass m_objCtcBlobXml;
		/// <summary>
		/// Set from the command line; lets OK proceed with no spectrometer selected and lets the
		/// context menu open.
		/// </summary>
		private bool m_AllowLCOnly;
		/// <summary>
		/// Set by SetMSTechniqueInfo while reading the technique files; form1_Load enables only the
		/// radio buttons whose flag is true.
		/// </summary>
		private bool m_EnableQTOF;
		private bool m_EnableTOF;
		private bool m_EnableQQQ;
		private CSysUtilsWrapper m_objSysUtilsWrapper;
		/// <summary>
		/// Opened in InitializeUI; every configured device is related to it in BuildRelation and it
		/// is saved last in SaveConfig.
		/// </summary>
		private HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib.HPCLogicalInstrumentIMO m_objLI;
		/// <summary>
		/// Keyed by the "id:rev:type" strings from the instrument's Device collection; GetDevice
		/// and IsDevicePresent look devices up by the type part of the key.
		/// </summary>
		private Dictionary<string, CDevice> m_CollDevices;
		/// <summary>
		/// Maps a spectrometer type id to the technique name read from the XML files;
		/// SetMSTechnique writes the name and GetMSTechnique maps a stored name back to the id.
		/// </summary>
		private Dictionary<long, string> m_CollTechniques;
		/// <summary>
		/// Passed as the instrument name to every driver lookup; when it is empty
		/// GetInstrumentLocation uses the default instrument folder.
		/// </summary>
		private string m_strInstrName = "";
		/// <summary>
		/// Filled by ConfigureMSDevice from the QqQ driver and written to the registry by
		/// SetMSTechnique for QqQ only.
		/// </summary>
		private string m_strMSModel = "";

		public form1(string[] args)
		{
			// The command line is parsed before the controls exist; it only sets m_AllowLCOnly,
			// which the handlers read later.
			ParseCommandLine(args);
			InitializeComponent();
		}

		#region Working




		/// <summary>
		/// Runs once when the dialog loads: it turns off all spectrometer choices, enables only
		/// those the technique files name, then loads the instrument and fills the controls.
		/// </summary>
		void form1_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				Application.UseWaitCursor = true;

				m_objSysUtilsWrapper = new CSysUtilsWrapper();

				m_CollDevices = new Dictionary<string, CDevice>();
				m_CollTechniques = new Dictionary<long, string>();

				// Every spectrometer choice starts disabled, so a type with no technique file can
				// never be selected.
				radioButtonQTOF.Enabled = false;
				textBoxIPQTOF.Enabled = false;
				radioButtonQqQ.Enabled = false;
				textBoxIPQqQ.Enabled = false;
				radioButtonTOF.Enabled = false;
				textBoxIPTOF.Enabled = false;

				// The technique files must be read first, because they set the m_Enable flags
				// tested just below.
				ReadTechniqueInfoFiles();

				Activate();
				TopLevel = true;

				if (m_EnableQTOF)
				{
					radioButtonQTOF.Enabled = true;
					textBoxIPQTOF.Enabled = true;

				}

				if (m_EnableQQQ)
				{
					radioButtonQqQ.Enabled = true;
					textBoxIPQqQ.Enabled = true;
				}

				if (m_EnableTOF)
				{
					radioButtonTOF.Enabled = true;
					textBoxIPTOF.Enabled = true;
				}

				// Help is wired before InitializeUI so it is in place even if InitializeUI shows a
				// message and the dialog closes.
				InitializeHelpSystem();

				bool result = InitializeUI();
				// A false result means the instrument could not be opened or an exception
				// occurred; closing here raises FormClosing, which releases the references.
				if (result == false)
				{
					Close();
				}

			}
			finally
			{
				// Runs even when loading throws, so the wait cursor never stays on.
				Activate();
				Application.UseWaitCursor = false;
			}

		}

    /// <summary>
    /// Applies the dialog: all checks must pass before anything is written, and the dialog stays
    /// open when configuration fails.
    /// </summary>
    void buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			// Without the LC-only switch one spectrometer must be chosen; with it, no spectrometer
			// means ConfigureMSDevice returns true and produces no device object.
			if (!m_AllowLCOnly && !radioButtonQqQ.Checked && !radioButtonTOF.Checked && !radioButtonQTOF.Checked)
			{
				InfoMsgBox("Select Mass Spectrometer device in the configuration.\n\n");
				return ;
			}


			// Each check returns true for a disabled box, so only the enabled devices are checked;
			// a successful address check can also append a HOSTS entry.
			if (!ValidateMSIP())
			{
				return ;
			}

			if (!ValidateLCIP())
			{
				return ;
			}

			if (!ValidateADCIP())
			{
				return ;
			}

			if (!ValidateCTCCOMPort())
			{
				return ;
			}


			this.Cursor = Cursors.WaitCursor;
			// m_msTypeID holds the last spectrometer type selected through the radio handlers.
			bool bRes = ConfigureInstrument(m_msTypeID);

			this.Cursor = Cursors.Default;


			if (bRes)
			{
				InfoMsgBox("Instrument configured successfully.");
			}
			else
			{
				ErrorMsgBox("Instrument configuration failed.");
				// The progress bar is reset so the next attempt starts from zero.
				progressBar1.Value = 0;
				return ;
			}



			Close();

		}


		void buttonCancel_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Drops the COM and dictionary references whether the dialog closes through OK, Cancel
			// or a failed load.
			CloseInstCfg();

		}


        /// <summary>
        /// The menu opens only in LC-only mode; otherwise it is cancelled before it appears.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			if (!m_AllowLCOnly)
			{
				e.Cancel = true;
			}

		}

        /// <summary>
        /// Any menu item clears every spectrometer radio button, which leaves the configuration
        /// without an MS device.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (radioButtonQqQ.Checked)
			{
				radioButtonQqQ.Checked = false;
			}
			if (radioButtonQTOF.Checked)
			{
				radioButtonQTOF.Checked = false;
			}
			if (radioButtonTOF.Checked)
			{
				radioButtonTOF.Checked = false;
			}

		}

		/// <summary>
		/// Each Leave handler validates at once, so the error icon shows before OK is pressed; a
		/// valid address is written back in its resolved form.
		/// </summary>
		void textBoxIPLC_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateLCIP();
		}

		void textBoxIPADC_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateADCIP();
		}




		void textBoxIPQqQ_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateMSQQQIP();
		}

		void textBoxIPQTOF_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateMSQTOFIP();
		}
		void textBoxIPTOF_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateMSTOFIP();
		}


		void textBoxCOMPortCTC_Leave(System.Object sender, System.EventArgs e)
		{
			ValidateCTCCOMPort();
		}


		/// <summary>
		/// Enabling the box matters beyond looks: ValidateLCIP checks only an enabled box, so
		/// unchecking the device also skips its validation.
		/// </summary>
		void checkBoxLC_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxLC.Checked)
			{
				textBoxIPLC.Enabled = true;
			}
			else
			{
				textBoxIPLC.Enabled = false;
			}

		}

		void checkBoxADC_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxADC.Checked)
			{
				textBoxIPADC.Enabled = true;
			}
			else
			{
				textBoxIPADC.Enabled = false;
			}

		}


		void checkBoxCTC_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxCTC.Checked)
			{
				textBoxCOMPortCTC.Enabled = true;
			}
			else
			{
				textBoxCOMPortCTC.Enabled = false;
			}

		}


		/// <summary>
		/// Checking a button records its type id for ConfigureInstrument; unchecking only disables
		/// the box, and m_msTypeID keeps its value.
		/// </summary>
		void radioButtonQqQ_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (radioButtonQqQ.Checked)
			{
				m_msTypeID = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ;
				textBoxIPQqQ.Enabled = true;
			}
			else
			{
				textBoxIPQqQ.Enabled = false;
			}
		}

		void radioButtonQTOF_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (radioButtonQTOF.Checked)
			{
				m_msTypeID = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF;
				textBoxIPQTOF.Enabled = true;
			}
			else
			{
				textBoxIPQTOF.Enabled = false;
			}

		}

		void radioButtonTOF_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (radioButtonTOF.Checked)
			{
				textBoxIPTOF.Enabled = true;
				m_msTypeID = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF;
			}
			else
			{
				textBoxIPTOF.Enabled = false;
			}

		}




		/// <summary>
		/// Only the first two arguments are examined; a SystemException, such as a null array, is
		/// swallowed, leaving m_AllowLCOnly false.
		/// </summary>
		private void ParseCommandLine(string[] args)
		{

			try
			{

				// Parse arguments passed.
				if (args.Length >= 1)
				{
					ParseCommandLineArgument(args[0]);
				}
				if (args.Length >= 2)
				{
					ParseCommandLineArgument(args[1]);
				}


			}
			catch (SystemException)
			{
			}
		}

		/// <summary>
		/// The argument and the literals are lowercased, so the flag is set for "/AllowLCOnly" or
		/// "/AllowNoMS" in any case.
		/// </summary>
		private void ParseCommandLineArgument(string arg)
		{
			if (arg.ToLower() == "/AllowLCOnly".ToLower() || arg.ToLower() == "/AllowNoMS".ToLower())
			{
				m_AllowLCOnly = true;
			}


		}



		/// <summary>
		/// Writes the logical instrument attributes, starts an HpcLIConf session over it,
		/// configures each device in turn and then either saves or releases everything; returns
		/// false as soon as any device step fails.
		/// </summary>
		private bool ConfigureInstrument(long msTypeId)
		{
			// Each PerformStep adds 10: from 0 the bar reads 10, 20 and 30 through the setup, then
			// 40, 50, 60 and 70 after the MS, LC, ADC and CTC steps, and is set to 100 after
			// saving.
			progressBar1.Step = 10;
			progressBar1.PerformStep();

			// Initialize the IMO.. add Attributes..
			object objVar = "";



			// The abstraction attribute is set to an empty string before the identifying
			// attributes below.
			string strLocation = "reg[Configuration].obj[1].ndr[ndr[InstrumentAbstraction]]";
			m_objLI.Set(0, strLocation, "VARIANT", 0, ref objVar);



			// instrument_id is always "LCMS", while the name comes from the text box and config_dt
			// is the current local time as a string.
			object value = "LCMS";

			m_objLI.Set(0, "instrument_id", "VARIANT", 0, ref value);

			value = textBoxInstName.Text;
			m_objLI.Set(0, "instrument_name", "VARIANT", 0, ref value);
			value = System.DateTime.Now.ToString();
			m_objLI.Set(0, "config_dt", "VARIANT", 0, ref value);

			// The server attributes are all set to the integer 0.
			object value0 = 0;
			m_objLI.Set(0, "server_id", "VARIANT", 0, ref value0);
			m_objLI.Set(0, "server_revision", "VARIANT", 0, ref value0);
			m_objLI.Set(0, "server_type", "VARIANT", 0, ref value0);

			progressBar1.PerformStep();
			// /////////////////////////////////////////////////////////////////////////


			// InitObject takes the related objects, here none, by ref as an object.
			object relatedObjects = new HpChemIfc.IChemDataAccess[0];

			var objLIConf = new HpcLIConfClass();

			if (null != objLIConf)
			{
				objLIConf.InitObject(m_objLI as _ComstubDLL, ref relatedObjects, MSSCICAPPNAME);
			}
			else
			{
				return false;
			}

			progressBar1.PerformStep();
			// /////////////////////////////////////////////////////////////////////////


			bool bRes;
			HpChemIfc.IChemDataAccess ObjMSDD = null;
			HpChemIfc.IChemDataAccess ObjClusterDD = null;
			HpChemIfc.IChemDataAccess ObjADCDD = null;
			HpChemIfc.IChemDataAccess ObjCTCDD = null;

			// Devices are configured in the order MS, LC, ADC, CTC; once bRes is false the later
			// steps are skipped and their out values stay null.
			bRes = ConfigureMSDevice(out ObjMSDD);
			progressBar1.PerformStep();

			if (bRes)
			{
				bRes = ConfigureLCDevice(out ObjClusterDD);
				progressBar1.PerformStep();
			}
			if (bRes)
			{
				bRes = ConfigureADCDevice(out ObjADCDD);
				progressBar1.PerformStep();
			}
			if (bRes)
			{
				bRes = ConfigureCTCDevice(out ObjCTCDD);
				progressBar1.PerformStep();
			}





			// Saving writes the registry technique and persists every object, while releasing only
			// frees them, so a failed run leaves nothing saved by this method; the instrument and
			// the cached drivers are then opened again for the next attempt.
			if (bRes) //Save..
			{
				SaveConfig(ObjMSDD, ObjClusterDD, ObjADCDD, ObjCTCDD, m_objLI, objLIConf, msTypeId);
				progressBar1.Value = 100;
			}
			else //release..
			{
				ReleaseConfig(ObjMSDD, ObjClusterDD, ObjADCDD, ObjCTCDD, m_objLI, objLIConf);

				object DevObj;
				string strErrMsg;
				m_objSysUtilsWrapper.GetInstrIMO(m_strInstrName, 0, out strErrMsg, out DevObj);
				m_objLI = DevObj as HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib.HPCLogicalInstrumentIMO;
				foreach (KeyValuePair<string, CDevice> device in m_CollDevices)
				{
					string strObjid = "";
					string strObjRev = "";
					string strTypeId = "";
					Tokenize(device.Key, ref strObjid, ref strObjRev, ref strTypeId);
					m_objSysUtilsWrapper.GetDeviceDriverIMO(m_strInstrName, Convert.ToInt32(strTypeId), strObjid, 0, out strErrMsg, out DevObj);
					device.Value.DataAccess = DevObj as HpChemIfc.IChemDataAccess;
				}
			}

			if (false == bRes)
			{
				return false;
			}


			// /////////////////////////////
			return true;

		}



		/// <summary>
		/// Drops the wrapper, instrument and CTC references and clears the driver reference held by
		/// each cached device before emptying both dictionaries.
		/// </summary>
		private void CloseInstCfg()
		{
			m_objSysUtilsWrapper = null;
			// Close all open files.

			m_objLI = null;

			if (null != m_CollDevices)
			{
				Dictionary<string, CDevice>.Enumerator device = m_CollDevices.GetEnumerator();
				while (device.MoveNext())
				{
					CDevice objDevice = device.Current.Value;
					if (null != objDevice)
					{
						objDevice.DataAccess = null;
					}
				}
			}

			m_CollDevices.Clear();
			m_CollDevices = null;

			m_CollTechniques.Clear();
			m_CollTechniques = null;


			m_ctlConfig = null;
			m_objCtcBlobXml = null;

		}

		/// <summary>
		/// Every configured device gets a Dirty attribute of 1 and the technique "LCMS"; the
		/// results of both writes are ignored.
		/// </summary>
		private void SetLicAndTechniqueInfoToDD(HpChemIfc.IChemDataAccess ObjDD)
		{
			string LocStr = "";

			// Create Dirty Flag..
			LocStr = "reg[configuration].obj[1].ndr[Dirty]";
			SetLocStrValueinDOPIMO(ObjDD, LocStr, 1d, GUID_NDR_DOUBLE_CODE);

			// Add Intrument Technique..
			LocStr = "reg[configuration].obj[1].ndr[InstrumentTechnique]";
			SetLocStrValueinDOPIMO(ObjDD, LocStr, "LCMS", GUID_NDR_STRING_CODE);
		}

		/// <summary>
		/// Adds the CTC autosampler only when its box is checked; an unchecked box returns true
		/// with a null object, so the run continues.
		/// </summary>
		private bool ConfigureCTCDevice(out HpChemIfc.IChemDataAccess objCTCDD)
		{
			objCTCDD = null;

			try
			{


				bool bRes = false;
				if (checkBoxCTC.Checked)
				{
					HpChemIfc.IChemDataAccess ObjCTCDD = null;

					string Errormessage = "";
					string LocStr = "";

					double comPort = 0;

					string Location = GetInstrumentLocation();


					ObjCTCDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.CTCPAL_COMPORT, out Errormessage);


					// The text was already checked by ValidateCTCCOMPort; a value that does not
					// parse throws here and the catch returns false.
					comPort = Convert.ToInt32(textBoxCOMPortCTC.Text);



					// The port and instrument folder must first be written through the CTC
					// control; if that fails, no attributes are set and the step fails.
					bool res = FillInfoToCTCSDK(comPort, Location);
					if (!res)
					{
						return false;
					}

					//Attribute: LinkAddress..
					LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
					// The autosampler is addressed by COM port, so both network attributes are
					// stored as empty strings.
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, "", GUID_NDR_STRING_CODE);

					//Attribute: BootpHost..
					LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, "", GUID_NDR_STRING_CODE);

					//Attribute: COMPort..
					LocStr = "reg[configuration].obj[1].ndr[COMPort]";
					// The port is stored as a double, so a port of 3 is read back later as 3.0 and
					// shown as "3".
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, comPort, GUID_NDR_DOUBLE_CODE);

					//Attribute: InstrumentLocation..
					LocStr = "reg[configuration].obj[1].ndr[InstrumentLocation]";
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, Location, GUID_NDR_STRING_CODE);

					//Attribute: Component Model..
					LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, "CTCPAL", GUID_NDR_STRING_CODE);

					//Attribute: Component Type..
					LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
					SetLocStrValueinDOPIMO(ObjCTCDD, LocStr, "CTC PAL Autosampler", GUID_NDR_STRING_CODE);

					SetLicAndTechniqueInfoToDD(ObjCTCDD);
					bRes = BuildRelation(m_objLI, ObjCTCDD);
					if (bRes)
					{
						objCTCDD = ObjCTCDD;
					}

					return bRes;
				}

				return true;

			}
			catch (Exception)
			{
				return false;
			}

		}


		/// <summary>
		/// Adds the ADC only when its box is checked; otherwise returns true with a null object.
		/// </summary>
		private bool ConfigureADCDevice(out HpChemIfc.IChemDataAccess objADCDD)
		{
			objADCDD = null;

			try
			{


				HpChemIfc.IChemDataAccess ObjADCDD = null;
				if (checkBoxADC.Checked)
				{


					string Errormessage = "";
					string LocStr = "";

					// Returns the cached driver when the configuration already holds an ADC, so
					// attributes are updated in place instead of creating a second device.
					ObjADCDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent35900Device, out Errormessage);


					//Attribute: LinkAddress..
					LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
					// The validated address is used as both the link address and the boot host.
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, textBoxIPADC.Text, GUID_NDR_STRING_CODE);

					//Attribute: BootpHost..
					LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, textBoxIPADC.Text, GUID_NDR_STRING_CODE);


					//Attribute: Component Type..
					LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "ADC35900E", GUID_NDR_STRING_CODE);

					//Attribute: Component Type..
					LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "35900E Analog to Digital Converter", GUID_NDR_STRING_CODE);


					LocStr = "reg[configuration].obj[1].ndr[ChannelName]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "Channel A", GUID_NDR_STRING_CODE);


					LocStr = "reg[configuration].obj[1].ndr[ComponentOptions]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "A-A", GUID_NDR_STRING_CODE);

					LocStr = "reg[Configuration].obj[1].ndr[ComponentSn]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "0001", GUID_NDR_STRING_CODE);


					LocStr = "reg[Configuration].obj[1].ndr[PhysicalFlag]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, 1d, GUID_NDR_DOUBLE_CODE);

					LocStr = "reg[configuration].obj[1].ndr[isdualmode]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, 0d, GUID_NDR_DOUBLE_CODE);

					LocStr = "reg[configuration].obj[1].ndr[DualDeviceID]";
					SetLocStrValueinDOPIMO(ObjADCDD, LocStr, "", GUID_NDR_STRING_CODE);


					SetLicAndTechniqueInfoToDD(ObjADCDD);
					bool bRes = BuildRelation(m_objLI, ObjADCDD);
					if (bRes)
					{
						objADCDD = ObjADCDD;
					}
					return bRes;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the LC device when its box is checked and then relates again every other configured
		/// device whose type is none of the six handled here; an unchecked box returns true with a
		/// null object.
		/// </summary>
		private bool ConfigureLCDevice(out HpChemIfc.IChemDataAccess objClusterDD)
		{
			objClusterDD = null;
			try
			{

				bool bRes = false;
				HpChemIfc.IChemDataAccess ObjClusterDD = null;

				if (checkBoxLC.Checked)
				{

					string Errormessage = "";
					string LocStr = "";

					ObjClusterDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent1100Device, out Errormessage);


					//Attribute: LinkAddress..
					LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
					SetLocStrValueinDOPIMO(ObjClusterDD, LocStr, textBoxIPLC.Text, GUID_NDR_STRING_CODE);

					//Attribute: BootpHost..
					LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
					SetLocStrValueinDOPIMO(ObjClusterDD, LocStr, textBoxIPLC.Text, GUID_NDR_STRING_CODE);

					//Attribute: Component Type..
					LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
					SetLocStrValueinDOPIMO(ObjClusterDD, LocStr, "G4061AA", GUID_NDR_STRING_CODE);

					//Attribute: Component Type..
					LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
					SetLocStrValueinDOPIMO(ObjClusterDD, LocStr, "Agilent 1100/1200 Series System Access", GUID_NDR_STRING_CODE);

					SetLicAndTechniqueInfoToDD(ObjClusterDD);
					bRes = BuildRelation(m_objLI, ObjClusterDD);
					if (bRes)
					{
						// This loop runs only when LC is checked and its relation succeeded, so
						// other device types are related again only on that path.
						var device = m_CollDevices.GetEnumerator();
						while (device.MoveNext())
						{
							long objtype = 0;
							string objid;
							string objrev;
							string stype;

							objid = "";
							objrev = "";
							stype = "";


							Tokenize(device.Current.Key, ref objid, ref objrev, ref stype);
							objtype = Convert.ToInt64(stype);

							// The six known types are configured by their own methods, so they are
							// skipped here.
							switch (objtype)
							{
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent1100Device:
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.CTCPAL_COMPORT:
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent35900Device:
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ:
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF:
								case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF:
									break;

								default:
								{
									HpChemIfc.IChemDataAccess objDD = device.Current.Value.DataAccess;
									bool result = BuildRelation(m_objLI, objDD);
									if (result)
									{
									  // Other device types are saved and released right away
									  // because they are not passed on to SaveConfig.
									  m_objSysUtilsWrapper.SaveIMO(objDD);
									  m_objSysUtilsWrapper.ReleaseIMO(objDD);
									  objDD = null;
									}
									break;
								}
							}
						}


						objClusterDD = ObjClusterDD;

						return bRes;
					}

					// Reached when BuildRelation for the LC device failed; it has already shown
					// its own message.
					return false;
				}


				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}



		/// <summary>
		/// Configures whichever spectrometer radio is checked; with none checked it returns true
		/// and a null object, which SaveConfig treats as no MS device.
		/// </summary>
		private bool ConfigureMSDevice(out HpChemIfc.IChemDataAccess objMSDD)
		{
			objMSDD = null;
			m_strMSModel = "";

			if (radioButtonQqQ.Checked)
			{

				HpChemIfc.IChemDataAccess ObjMSDD = null;


				string LocStr = "";
				string Errormessage = "";

				// A null driver means the type could not be created; the message is prefixed with
				// the radio button's text.
				ObjMSDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ, out Errormessage);
								if (ObjMSDD == null)
				{
					Errormessage = radioButtonQqQ.Text + "\n\n" + Errormessage;
					ErrorMsgBox(Errormessage);
					return false;
				}




				//Attribute: LinkAddress..
				LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
				// Only the link address result is checked; the remaining attribute writes ignore
				// their results.
				if (!SetLocStrValueinDOPIMO(ObjMSDD, LocStr, textBoxIPQqQ.Text, GUID_NDR_STRING_CODE))
				{
					return false;
				}

				LocStr = "reg[configuration].obj[1].ndr[BootpHost]";
				SetLocStrValueinDOPIMO(ObjMSDD, LocStr, textBoxIPQqQ.Text, GUID_NDR_STRING_CODE);

				//Attribute: Component Type..
				object objModel = ObjMSDD.Get("[LocalComponentModel]", "VARIANT");
				m_strMSModel = objModel.ToString();
				if (m_strMSModel.Length > 0) // we got it from the device..
				{
					LocStr = "reg[Configuration].obj[1].ndr[ComponentModel]";
					SetLocStrValueinDOPIMO(ObjMSDD, LocStr, m_strMSModel, GUID_NDR_STRING_CODE);
				}
				else //otherwise dont configure
				{
					Errormessage = Agilent.MSAcquisition.InstrumentCfg.Properties.Resources.IDS_FAILED_TO_CONNECT_INSTRUMENT;
					ErrorMsgBox(Errormessage);

					return false;
				}



				//Attribute: Component Type..
				LocStr = "reg[configuration].obj[1].ndr[ComponentType]";
				// The radio button's own text is stored as the component type.
				SetLocStrValueinDOPIMO(ObjMSDD, LocStr, radioButtonQqQ.Text, GUID_NDR_STRING_CODE);


				//Attribute: Instrument Name..
				LocStr = "reg[configuration].obj[1].ndr[InstrumentName]";
				SetLocStrValueinDOPIMO(ObjMSDD, LocStr, textBoxInstName.Text, GUID_NDR_STRING_CODE);



				SetLicAndTechniqueInfoToDD(ObjMSDD);
				if (!BuildRelation(m_objLI, ObjMSDD))
				{
					return false;
				}

				objMSDD = ObjMSDD;
				return true;
			}
			else if (radioButtonTOF.Checked)
			{
				HpChemIfc.IChemDataAccess ObjMSDD = null;

				string LocStr = "";
				string Errormessage = "";

				ObjMSDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF, out Errormessage);

				if (ObjMSDD == null)
				{
					Errormessage = radioButtonTOF.Text + "\n\n" + Errormessage;
					ErrorMsgBox(Errormessage);
					return false;
				}

				// TOF and QTOF also get ObjType set to their type id written as a decimal string;
				// the QqQ path does not set it.
				object nValue = ((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF).ToString();
				ObjMSDD.Set(0, "ObjType", "VARIANT", 0, ref nValue);



				//Attribute: LinkAddress..
				LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
				// TOF and QTOF store only the link address, not BootpHost, ComponentModel or
				// InstrumentName.
				if (!SetLocStrValueinDOPIMO(ObjMSDD, LocStr, textBoxIPTOF.Text, GUID_NDR_STRING_CODE))
				{
					return false;
				}


				SetLicAndTechniqueInfoToDD(ObjMSDD);
				if (!BuildRelation(m_objLI, ObjMSDD))
				{
					return false;
				}

				objMSDD = ObjMSDD;
				return true;

			}

			else if (radioButtonQTOF.Checked)
			{
				HpChemIfc.IChemDataAccess ObjMSDD = null;


				string LocStr = "";
				string Errormessage = "";

				ObjMSDD = AddNonDiscoverableDeviceToConfig((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF, out Errormessage);


				if (ObjMSDD == null)
				{
					Errormessage = radioButtonQTOF.Text + "\n\n" + Errormessage;
					ErrorMsgBox(Errormessage);
					return false;
				}

				object nValue = ((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF).ToString();
				ObjMSDD.Set(0, "ObjType", "VARIANT", 0, ref nValue);


				//Attribute: LinkAddress..
				LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
				if (!SetLocStrValueinDOPIMO(ObjMSDD, LocStr, textBoxIPQTOF.Text, GUID_NDR_STRING_CODE))
				{
					return false;
				}


				SetLicAndTechniqueInfoToDD(ObjMSDD);
				if (!BuildRelation(m_objLI, ObjMSDD))
				{
					return false;
				}

				objMSDD = ObjMSDD;
				return true;
			}



			// No spectrometer selected is treated as success.
			return true;
		}




		/// <summary>
		/// Returns the driver already cached for this type if there is one, otherwise asks the
		/// wrapper for a new one with an empty object id; null on failure, with the reason in the
		/// out string.
		/// </summary>
		private HpChemIfc.IChemDataAccess AddNonDiscoverableDeviceToConfig(long tid, out string ErrorGetDDMessage)
		{
			// Create Device instance...


			HpChemIfc.IChemDataAccess objDD = null;
			ErrorGetDDMessage = "";

			object value;

			// Only the first cached device of this type is reused, so a configuration never
			// receives a second driver of the same type from this method.
			CDevice obj = GetDevice(tid);
			if (obj == null)
			{
				m_objSysUtilsWrapper.GetDeviceDriverIMO(m_strInstrName, Convert.ToInt32(tid), "", 0, out ErrorGetDDMessage, out value);

				objDD = value as HpChemIfc.IChemDataAccess;

				if (null == objDD)
				{
					// The type id and the wrapper's message are combined so callers can show them
					// directly.
					ErrorGetDDMessage = "Unable to instantiate device driver: Type Id = " + tid + "\n\n" + ErrorGetDDMessage;
				}
			}
			else
			{
				objDD = obj.DataAccess;
			}

			return objDD;
		}


		/// <summary>
		/// Adds the driver to the instrument's device list and records the "id:rev:type" key in its
		/// Device collection, the key that InitializeUI and Tokenize later split.
		/// </summary>
		private bool BuildRelation(HpChemIfc.IChemDataAccess ObjLI, HpChemIfc.IChemDataAccess ObjDD)
		{
			bool bRes = false;
			object ObjectId = "";
			object ObjectRevision = "";
			object ObjectType = "";

			try
			{
				ObjectId = ObjDD.Get("OBJID", "VARIANT");
				ObjectRevision = ObjDD.Get("OBJREVISION", "VARIANT");
				ObjectType = ObjDD.Get("OBJTYPE", "VARIANT");

				// Make Parent Child relation..
				INSTIFACETYPELIBLib.IChemDevices ObjDDs = ObjLI as INSTIFACETYPELIBLib.IChemDevices;
				COLLECTIONLIBLib.IChemDBCollection ObjCollection = ObjLI as COLLECTIONLIBLib.IChemDBCollection;

				ObjDDs.Add(ObjDD as _ComstubDLL);
				// With id "17", revision "2" and type "305" the stored key is "17:2:305".
				ObjCollection.Add("Device", ObjectId.ToString() + ":" + ObjectRevision.ToString() + ":" + ObjectType.ToString());

				ObjCollection = null;
				ObjDDs = null;

				bRes = true;

			}
			catch (Exception exp)
			{
				bRes = false;

				// A null driver makes the first Get throw, so it also lands here with empty id and
				// type in the message.
				string strMsg = "Unable to add following device to the devices collection: ";
				strMsg += "\nID = " + ObjectId;
				strMsg += "\nTID = " + ObjectType;
				strMsg += "\n\n" + exp.Message;

				ErrorMsgBox(strMsg);

			}

			return bRes;

		}




		/// <summary>
		/// Splits "id:rev:type" on colons: "17:2:305" gives "17", "2" and "305"; a key with fewer
		/// parts leaves the later refs unchanged, and callers converting an empty type string then
		/// throw.
		/// </summary>
		private void Tokenize(string key, ref string ID, ref string Rev, ref string tid)
		{

			try
			{
				string[] temp = key.Split(":".ToCharArray());
				ID = temp[0];
				Rev = temp[1];
				tid = temp[2];
			}
			catch(Exception)
			{
			}
		}


		/// <summary>
		/// Probes for the attribute first because Set works only on an existing attribute; a
		/// missing one is created with the given type code and then set. Any exception gives false.
		/// </summary>
		private bool SetLocStrValueinDOPIMO(HpChemIfc.IChemDataAccess ObjDOPIMO, string LocStr, object value, string DOPCode)
		{

			// Get LocStr if not present then create and set value..
			bool bRes = true;
			try
			{
				if (GetLocStrValue(ObjDOPIMO, LocStr))
				{
					ObjDOPIMO.Set(0, LocStr, "VARIANT", 0, ref value);
				}
				else
				{
					ObjDOPIMO.Add(0, LocStr, DOPCode, 0);
					ObjDOPIMO.Set(0, LocStr, "VARIANT", 0, ref value);
				}
			}
			catch(Exception)
			{
				bRes = false;
			}

			return bRes;
		}

		/// <summary>
		/// Returns true only if reading the attribute does not throw; the value read is discarded.
		/// </summary>
		private bool GetLocStrValue(HpChemIfc.IChemDataAccess ObjDOPIMO, string LocStr)
		{
			// Get LocStr if not present then create and set value..
			try
			{
				ObjDOPIMO.Get(LocStr, "VARIANT", 0);
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Scans every XML file in the UI configuration folder and records each spectrometer
		/// technique it names; a file that cannot be loaded or parsed is skipped without a message.
		/// </summary>
		private void ReadTechniqueInfoFiles()
		{
			System.Xml.XmlDocument Doc = new XmlDocument();
			// With no resolver, loading does not fetch external resources that a file refers to.
			Doc.XmlResolver = null;
			try
			{

        string strCfgFilesPath =
            m_objSysUtilsWrapper.GetPicardHome() +
            AGTPIC_SYS_CONFIGURATION_DIR +
            AGTPIC_SYS_CONFIG_INSTRUMENT_DIR +
            AGTPIC_SYS_UI_DIR;


        if (Directory.Exists(strCfgFilesPath))
        {

        DirectoryInfo DirInfo = new DirectoryInfo(strCfgFilesPath);
        if (DirInfo != null)
        {

          FileInfo[] fileInfoObj = DirInfo.GetFiles("*.xml");

          foreach (FileInfo fInfo in fileInfoObj)
          {
            try
            {
              Doc.Load(fInfo.FullName);
              XmlNodeList techniqueNodes = Doc.DocumentElement.ChildNodes;
              foreach (XmlNode technique in techniqueNodes)
              {
                // Each technique entry gives its own Name and TypeID.
                XmlNode techniqueName = technique.SelectSingleNode(".//Name");
                XmlNode techniqueID = technique.SelectSingleNode(".//TypeID");
                long type_id = Convert.ToInt64(techniqueID.InnerText);
                string strTechniqueName = techniqueName.InnerText;

                // A type id already recorded makes Dictionary.Add throw; the per-file catch then
                // skips the rest of that file.
                SetMSTechniqueInfo(type_id, strTechniqueName);

              }

            }
            catch(Exception)
            {
            }
          }

        }
        }
      }
			catch(Exception)
			{
			}
		}



		/// <summary>
		/// Opens the logical instrument, fills the name, loads a driver for each device in its
		/// configuration, then sets up the device controls; returns false if the instrument cannot
		/// be opened or anything throws.
		/// </summary>
		private bool InitializeUI()
		{
			object DevObj;
			string strErrMsg = "";

			try
			{
				// A null object here usually means the instrument could not be opened for editing,
				// so the message asks for a shutdown and points at the installation files.
				m_objSysUtilsWrapper.GetInstrIMO(m_strInstrName, 0, out strErrMsg, out DevObj);
				m_objLI = DevObj as HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib.HPCLogicalInstrumentIMO;
				if (null == m_objLI)
				{
					InfoMsgBox("Unable to access instrument \n\n" + "The instrument may be active.  System should be shutdown before running instrument configuration. \nOr \nThere may be some errors in installation.  Check if system configuration XML files (E.g., app_config.xml) are installed correctly. \n" + "\n" + strErrMsg);
					return false;
				}


				textBoxInstName.Text = m_objLI.Get("instrument_name", "VARIANT") as string;


				COLLECTIONLIBLib.IChemDBCollection objCollection = m_objLI as COLLECTIONLIBLib.IChemDBCollection;

				if (null != objCollection)
				{
					//get all device objects in configuration..
					var deviceList = (Array) objCollection.All("Device");
					// The bounds are read from the array because a COM array need not start at
					// zero.
					for (long i = deviceList.GetLowerBound(0); i <= deviceList.GetUpperBound(0); i++)
					{
						object objDevice = null;

						string strObjid = "";
						string strObjRev = "";
						string strTypeId = "";
						string strErrMess = "";

						CDevice objCachedDevice = new CDevice();

						//Get DAPI for each device Instance stored in the configuration..
						Tokenize(deviceList.GetValue(i).ToString(), ref strObjid, ref strObjRev, ref strTypeId);
						m_objSysUtilsWrapper.GetDeviceDriverIMO(m_strInstrName, Convert.ToInt32(strTypeId), strObjid, 0, out strErrMess, out objDevice);

						objCachedDevice.DataAccess = objDevice as HpChemIfc.IChemDataAccess;
						if (null != objCachedDevice.DataAccess)
						{
							// Only drivers that opened are cached; a failed one is reported and
							// left out, so its controls fall back to defaults.
							m_CollDevices.Add(deviceList.GetValue(i).ToString(), objCachedDevice);
						}
						else
						{
							string strmsg = "Unable to open device driver \n";
							strmsg += "Type Id = " + strTypeId;
							strmsg += "\nObject Id = " + strObjid;
							strmsg += "\n\n" + strErrMess;
							InfoMsgBox(strmsg + "\n\n");


						}

					}
				}

				// Device drivers must be loaded before the control set-up below, which looks them
				// up in m_CollDevices.
				toolTip1.SetToolTip(textBoxCOMPortCTC, "COM Port");
				toolTip1.SetToolTip(textBoxIPQqQ, "IP Address");
				toolTip1.SetToolTip(textBoxIPQTOF, "IP Address");
				toolTip1.SetToolTip(textBoxIPTOF, "IP Address");
				toolTip1.SetToolTip(textBoxIPLC, "IP Address");
				toolTip1.SetToolTip(textBoxIPADC, "IP Address");


				// Now Initialize LC and MS..
				InitializeMSFrame();
				InitializeClusterUI();
				InitializeADCUI();
				InitializeCTCUI();
			}

			catch(Exception exp)
			{
				ErrorMsgBox("Unhandled Exception \n\n" + exp.Message);
				return false;
			}

			return true;
		}




		/// <summary>
		/// Three cases: CTC support unavailable disables the option, a configured CTC shows its
		/// stored port, otherwise the default port is shown unchecked.
		/// </summary>
		private void InitializeCTCUI()
		{
			if (!IsCTCInstalled())
			{
				checkBoxCTC.Enabled = false;
				checkBoxCTC.Checked = false;
				textBoxCOMPortCTC.Enabled = false;
				textBoxCOMPortCTC.Text = device_default_IP.CTC_COMPORT;

			}
			else if (IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.CTCPAL_COMPORT))
			{
				checkBoxCTC.Checked = true;
				textBoxCOMPortCTC.Enabled = true;

				string LocStr = "reg[configuration].obj[1].ndr[COMPort]";
				HpChemIfc.IChemDataAccess objDD = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.CTCPAL_COMPORT).DataAccess;
				object value;

				// The stored COM port is shown as text; a double of 3 becomes "3".
				value = objDD.Get(LocStr, "VARIANT");
				textBoxCOMPortCTC.Text = value.ToString();

			}

			else
			{
				checkBoxCTC.Checked = false;
				textBoxCOMPortCTC.Enabled = false;
				textBoxCOMPortCTC.Text = device_default_IP.CTC_COMPORT;
			}
		}



		/// <summary>
		/// Setting Checked to true also raises checkBoxADC_CheckedChanged, which enables the box;
		/// the explicit enable gives the same result.
		/// </summary>
		private void InitializeADCUI()
		{
			if (IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent35900Device))
			{
				checkBoxADC.Checked = true;
				textBoxIPADC.Enabled = true;

				string LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
				HpChemIfc.IChemDataAccess objDD = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent35900Device).DataAccess;
				object value;
				value = objDD.Get(LocStr, "VARIANT");
				textBoxIPADC.Text = value.ToString();

			}

			else
			{
				checkBoxADC.Checked = false;
				textBoxIPADC.Enabled = false;
				textBoxIPADC.Text = device_default_IP.ADC_IP;
			}
		}


		/// <summary>
		/// Shows the configured LC address, or the default address with the option unchecked.
		/// </summary>
		private void InitializeClusterUI()
		{

			if (IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent1100Device))
			{
				checkBoxLC.Checked = true;
				textBoxIPLC.Enabled = true;

				string LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
				HpChemIfc.IChemDataAccess objDD = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Agilent1100Device).DataAccess;
				object value;
				value = objDD.Get(LocStr, "VARIANT");
				textBoxIPLC.Text = value.ToString();

			}

			else
			{
				checkBoxLC.Checked = false;
				textBoxIPLC.Enabled = false;
				textBoxIPLC.Text = device_default_IP.LC_IP;
			}

		}

		/// <summary>
		/// Resets every spectrometer control to unchecked with default addresses, then checks the
		/// configured type and fills its address.
		/// </summary>
		private void InitializeMSFrame()
		{
			object value = null;
			string LocStr = "";

			radioButtonTOF.Checked = false;
			radioButtonQTOF.Checked = false;
			radioButtonQqQ.Checked = false;
			textBoxIPTOF.Enabled = false;
			textBoxIPQTOF.Enabled = false;
			textBoxIPQqQ.Enabled = false;
			textBoxIPTOF.Text = device_default_IP.TOF_IP;
			textBoxIPQTOF.Text = device_default_IP.QTOF_IP;
			textBoxIPQqQ.Text = device_default_IP.QQQ_IP;

			HpChemIfc.IChemDataAccess objDD;
			CDevice obj = null;

			long gettypeid = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Invalid;

			long tptechnique_id = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Invalid;

			// Checking a radio here raises its CheckedChanged handler, which also records
			// m_msTypeID, so the type saved on OK follows what is shown.
			bool bMSPresent = IsMSDevicePresent(out gettypeid);
			if (bMSPresent)
			{
				switch (gettypeid)
				{
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF:

						radioButtonTOF.Checked = true;
						radioButtonQTOF.Checked = false;
						radioButtonQqQ.Checked = false;

						textBoxIPTOF.Enabled = true;
						textBoxIPQTOF.Enabled = false;
						textBoxIPQqQ.Enabled = false;

						LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
						obj = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF);
						if (null != obj)
						{

							objDD = obj.DataAccess;
							value = objDD.Get(LocStr, "VARIANT");
							textBoxIPTOF.Text = value.ToString();
						}

						break;
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF:
						radioButtonTOF.Checked = false;
						radioButtonQTOF.Checked = true;
						radioButtonQqQ.Checked = false;

						textBoxIPTOF.Enabled = false;
						textBoxIPQTOF.Enabled = true;
						textBoxIPQqQ.Enabled = false;

						LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
						obj = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF);
						if (null != obj)
						{

							objDD = obj.DataAccess;
							value = objDD.Get(LocStr, "VARIANT");
							textBoxIPQTOF.Text = value.ToString();
						}

						break;
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ:
						radioButtonTOF.Checked = false;
						radioButtonQTOF.Checked = false;
						radioButtonQqQ.Checked = true;

						textBoxIPTOF.Enabled = false;
						textBoxIPQTOF.Enabled = false;
						textBoxIPQqQ.Enabled = true;

						LocStr = "reg[configuration].obj[1].ndr[LinkAddress]";
						obj = GetDevice((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ);
						if (null != obj)
						{

							objDD = obj.DataAccess;
							value = objDD.Get(LocStr, "VARIANT");
							textBoxIPQqQ.Text = value.ToString();
						}

						break;
				}

				// The technique stored in the registry then decides between TOF and QTOF, and the
				// address read above goes into the box for that choice.
				tptechnique_id = GetMSTechnique();
				switch (tptechnique_id)
				{
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF:
						radioButtonTOF.Checked = true;
						radioButtonQTOF.Checked = false;
						radioButtonQqQ.Checked = false;

						textBoxIPTOF.Enabled = true;
						textBoxIPQTOF.Enabled = false;
						textBoxIPQqQ.Enabled = false;

						if (null != value)
						{
							textBoxIPTOF.Text = value.ToString();
						}

						break;
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF:
						radioButtonTOF.Checked = false;
						radioButtonQTOF.Checked = true;
						radioButtonQqQ.Checked = false;

						textBoxIPTOF.Enabled = false;
						textBoxIPQTOF.Enabled = true;
						textBoxIPQqQ.Enabled = false;

						if (null != value)
						{
							textBoxIPQTOF.Text = value.ToString();
						}

						break;
				}
			}
		}


		#region _Validations_

		/// <summary>
		/// Resolves the LC address when its box is enabled, writes back the resolved form and
		/// clears or sets the error icon; the four address checks below work the same way.
		/// </summary>
		private bool ValidateLCIP()
		{
			string errMessage = "";
			if (textBoxIPLC.Enabled)
			{
				string strAddress = textBoxIPLC.Text.Trim();
				bool bRes = ValidateIP(ref strAddress, out errMessage);
				if (bRes == false)
				{
					errorProvider1.SetError(textBoxIPLC, errMessage);
				}
				else
				{
					textBoxIPLC.Text = strAddress;
					errorProvider1.SetError(textBoxIPLC, "");

					// The device tag is joined with the address in the HOSTS line, such as "LC"
					// for this one.
					AppendHOSTSEntry(strAddress, "LC", "");
				}

				return bRes;
			}
			return true;
		}

		private bool ValidateMSTOFIP()
		{
			string errMessage = "";
			if (textBoxIPTOF.Enabled)
			{
				string strAddress = textBoxIPTOF.Text.Trim();
				bool bRes = ValidateIP(ref strAddress, out errMessage);
				if (bRes == false)
				{
					errorProvider1.SetError(textBoxIPTOF, errMessage);
				}
				else
				{
					textBoxIPTOF.Text = strAddress;
					errorProvider1.SetError(textBoxIPTOF, "");

					AppendHOSTSEntry(strAddress, "MSTOF", "");
				}

				return bRes;
			}
			return true;
		}




		private bool ValidateMSQTOFIP()
		{
			string errMessage = "";
			if (textBoxIPQTOF.Enabled)
			{
				string strAddress = textBoxIPQTOF.Text.Trim();
				bool bRes = ValidateIP(ref strAddress, out errMessage);
				if (bRes == false)
				{
					errorProvider1.SetError(textBoxIPQTOF, errMessage);
				}
				else
				{
					textBoxIPQTOF.Text = strAddress;
					errorProvider1.SetError(textBoxIPQTOF, "");

					AppendHOSTSEntry(strAddress, "MSQTOF", "");
				}

				return bRes;
			}
			return true;
		}




		private bool ValidateMSQQQIP()
		{
			string errMessage = "";

			if (textBoxIPQqQ.Enabled)
			{
				string strAddress = textBoxIPQqQ.Text.Trim();
				bool bRes = ValidateIP(ref strAddress, out errMessage);
				if (bRes == false)
				{
					errorProvider1.SetError(textBoxIPQqQ, errMessage);
				}
				else
				{
					textBoxIPQqQ.Text = strAddress;
					errorProvider1.SetError(textBoxIPQqQ, "");

					AppendHOSTSEntry(strAddress, "MSQQQ", "");
				}
				return bRes;
			}

			return true;
		}


		/// <summary>
		/// Checks only the address box of the checked spectrometer, in the order QqQ, QTOF, TOF;
		/// with none checked it passes.
		/// </summary>
		private bool ValidateMSIP()
		{

			if (radioButtonQqQ.Checked)
			{
				return ValidateMSQQQIP();
			}
			if (radioButtonQTOF.Checked)
			{
				return ValidateMSQTOFIP();
			}
			if (radioButtonTOF.Checked)
			{
				return ValidateMSTOFIP();
			}

			return true;
		}

		private bool ValidateADCIP()
		{
			string errMessage = "";
			if (textBoxIPADC.Enabled)
			{
				string strAddress = textBoxIPADC.Text.Trim();
				bool bRes = ValidateIP(ref strAddress, out errMessage);
				if (bRes == false)
				{
					errorProvider1.SetError(textBoxIPADC, errMessage);
				}
				else
				{
					textBoxIPADC.Text = strAddress;
					errorProvider1.SetError(textBoxIPADC, "");

					AppendHOSTSEntry(strAddress, "ADC", "");
				}

				return bRes;
			}

			return true;
		}

		/// <summary>
		/// Accepts ports 1 to 16; a port outside them or text that is not a number sets the error
		/// and returns false, which stops OK.
		/// </summary>
		private bool ValidateCTCCOMPort()
		{
			string errMessage = "";
			if (textBoxCOMPortCTC.Enabled)
			{
				try
				{
					// Leading and trailing spaces are trimmed before parsing; " 4 " is accepted as
					// port 4.
					long lPort = Convert.ToInt64(textBoxCOMPortCTC.Text.Trim());
					if ((lPort < 1) || (lPort > 16))
					{
						errMessage = "Input number between 1 - 16";
						errorProvider1.SetError(textBoxCOMPortCTC, errMessage);
						return false;
					}
					else
					{
						errorProvider1.SetError(textBoxCOMPortCTC, "");
					}
				}
				catch (Exception e)
				{
					errMessage = textBoxCOMPortCTC.Text.Trim() + " : " + e.Message + " (input number between 1 - 16)";
					errorProvider1.SetError(textBoxCOMPortCTC, errMessage);
					return false;
				}


			}


			return true;

		}

		#endregion


		/// <summary>
		/// Message helpers that differ only in caption and icon; errors use the Stop icon.
		/// </summary>
		private void DebugMsgBox(string text)
		{
			MessageBox.Show(text, "Instrument Configuration ---- DEBUG ---- ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void WarnMsgBox(string text)
		{
			MessageBox.Show(text, APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void InfoMsgBox(string text)
		{
			MessageBox.Show(text, APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ErrorMsgBox(string text)
		{
			MessageBox.Show(text, APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// Builds the instrument folder under the customer home: an empty instrument name gives
		/// home + "instr\\default", a name such as "X" gives home + "instr\\X".
		/// </summary>
		private string GetInstrumentLocation()
		{
			string strPath = m_objSysUtilsWrapper.GetPicardCustomerHome();
			if (m_strInstrName == "")
			{
			  strPath += string.Concat(AGTPIC_SYS_INSTRUMENT_ROOT_DIR, AGTPIC_SYS_DEFAULT_INSTRUMENT);
			}
			else
			{
			  strPath += string.Concat(AGTPIC_SYS_INSTRUMENT_ROOT_DIR, m_strInstrName);
			}

			return strPath;
		}


		/// <summary>
		/// The help file comes from the wrapper, and the keyword is treated as a topic id because
		/// of the navigator set below.
		/// </summary>
		public void InitializeHelpSystem()
		{
			// Initialize Help FIle for all controls
			helpProvider1.HelpNamespace = m_objSysUtilsWrapper.GetPicardHelpFile();
			helpProvider1.SetHelpKeyword(this, HLP_INSTR_CONFIG_INSTR_DETAILS);
			helpProvider1.SetHelpNavigator(this, HelpNavigator.TopicId);
		}



		/// <summary>
		/// Releases every device and the logical instrument without saving them and without calling
		/// Save on the configuration session.
		/// </summary>
		private void ReleaseConfig(HpChemIfc.IChemDataAccess objMSDD, HpChemIfc.IChemDataAccess objClusterDD, HpChemIfc.IChemDataAccess objADCDD, HpChemIfc.IChemDataAccess objCTCDD, HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib.HPCLogicalInstrumentIMO objLI, HPCLICONFLib.HpcLIConf objLiConf)
		{
			m_objSysUtilsWrapper.ReleaseIMO(objMSDD);
			objMSDD = null;
			m_objSysUtilsWrapper.ReleaseIMO(objClusterDD);
			objClusterDD = null;
			m_objSysUtilsWrapper.ReleaseIMO(objADCDD);
			objADCDD = null;
			m_objSysUtilsWrapper.ReleaseIMO(objCTCDD);
			objCTCDD = null;
			m_objSysUtilsWrapper.ReleaseIMO(objLI);
			objLI = null;

			objLiConf = null;

		}


		/// <summary>
		/// Writes the registry technique first, then saves and releases each device, then the
		/// logical instrument, and finally saves and shuts down the configuration session.
		/// </summary>
		private void SaveConfig(HpChemIfc.IChemDataAccess objMSDD, HpChemIfc.IChemDataAccess objClusterDD, HpChemIfc.IChemDataAccess objADCDD, HpChemIfc.IChemDataAccess objCTCDD, HPCLOGICALINSTRUMENTINFORMATIONMANAGERLib.HPCLogicalInstrumentIMO objLI, HPCLICONFLib.HpcLIConf objLiConf, long msTypeId)
		{

			// Only a FormatException is turned into a message; the registry method returns false
			// for its other failures, and that result is ignored here.
			if (objMSDD != null)
			{
				try
				{
					SetMSTechnique(msTypeId);
				}
				catch (FormatException exp)
				{
					ErrorMsgBox("Unable to set ConfiguredMSDevice in registry\n" + exp.Message);
				}
			}
			else
			{
				// With no MS device the id is Invalid, for which SetMSTechnique writes an empty
				// technique name.
				SetMSTechnique((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Invalid);
			}

			m_objSysUtilsWrapper.SaveIMO(objMSDD);
			m_objSysUtilsWrapper.ReleaseIMO(objMSDD);
			objMSDD = null;

			m_objSysUtilsWrapper.SaveIMO(objClusterDD);
			m_objSysUtilsWrapper.ReleaseIMO(objClusterDD);
			objClusterDD = null;

			m_objSysUtilsWrapper.SaveIMO(objADCDD);
			m_objSysUtilsWrapper.ReleaseIMO(objADCDD);
			objADCDD = null;

			m_objSysUtilsWrapper.SaveIMO(objCTCDD);
			m_objSysUtilsWrapper.ReleaseIMO(objCTCDD);
			objCTCDD = null;

			m_objSysUtilsWrapper.SaveIMO(objLI);
			m_objSysUtilsWrapper.ReleaseIMO(objLI);
			objLI = null;

			// The session is saved and shut down last, after every object it depends on has been
			// saved.
			objLiConf.Save(true);
			objLiConf.ShutDown(true, true);
			objLiConf = null;

		}


		/// <summary>
		/// Returns the first cached device whose key ends in the given type id; a key whose type
		/// part does not parse throws, and the catch then returns null for the whole search.
		/// </summary>
		private CDevice GetDevice(long typeid)
		{
			CDevice dd = null;
			try
			{
				Dictionary<string, CDevice>.Enumerator device = m_CollDevices.GetEnumerator();
				while (device.MoveNext())
				{

					string strObjid = "";
					string strObjRev = "";
					string strTypeId = "";

					Tokenize(device.Current.Key, ref strObjid, ref strObjRev, ref strTypeId);

					if (typeid == Convert.ToInt64(strTypeId))
					{
						dd = device.Current.Value;
						break;
					}

				}
			}
			catch(Exception)
			{
				dd = null;
			}


			return dd;
		}


		/// <summary>
		/// Same search as GetDevice but returns only whether a match exists; a malformed key also
		/// yields false.
		/// </summary>
		private bool IsDevicePresent(long typeid)
		{
			bool bRes = false;
			try
			{
				Dictionary<string, CDevice>.Enumerator device = m_CollDevices.GetEnumerator();
				while (device.MoveNext())
				{

					string strObjid = "";
					string strObjRev = "";
					string strTypeId = "";

					Tokenize(device.Current.Key, ref strObjid, ref strObjRev, ref strTypeId);

					if (typeid == Convert.ToInt64(strTypeId))
					{
						bRes = true;
						break;
					}

				}
			}
			catch(Exception)
			{
				bRes = false;
			}

			return bRes;
		}

		/// <summary>
		/// When more than one spectrometer type is configured, TOF wins over QTOF and QTOF over
		/// QqQ.
		/// </summary>
		private bool IsMSDevicePresent(out long typeid)
		{
			bool bTOF = IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF);
			bool bQTOF = IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF);
			bool bQqQ = IsDevicePresent((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ);

			if (bTOF)
			{
				typeid = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF;
				return true;
			}

			if (bQTOF)
			{
				typeid = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF;
				return true;
			}

			if (bQqQ)
			{
				typeid = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ;
				return true;
			}


			typeid = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Invalid;
			return false;

		}



		/// <summary>
		/// Records only the three spectrometer types and ignores any other type id; a repeated id
		/// throws from Add.
		/// </summary>
		private void SetMSTechniqueInfo(long type_id, string techniqueName)
		{
			switch (type_id)
			{
				case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF:
					m_EnableTOF = true;
					m_CollTechniques.Add(type_id, techniqueName);
					break;
				case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF:
					m_EnableQTOF = true;
					m_CollTechniques.Add(type_id, techniqueName);
					break;
				case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ:
					m_EnableQQQ = true;
					m_CollTechniques.Add(type_id, techniqueName);
					break;

			}

		}


		#region Registry

		/// <summary>
		/// Writes the technique name for the type to ConfiguredMSDevice, creating the key if it
		/// cannot be opened, and for QqQ also writes the model; returns false if the name is
		/// unknown or anything throws.
		/// </summary>
		private bool SetMSTechnique(long type_id)
		{
			bool bRes = false;
			Microsoft.Win32.RegistryKey keyTechnique = null;
			Microsoft.Win32.RegistryKey keyCreateSubKey = null;


			try
			{

				string techniqueName = "";
				// For TOF, QTOF or QqQ the name must have been read from a technique file, or
				// nothing is written.
				switch (type_id)
				{
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.Invalid:
						bRes = true;
						break;


					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.TOF:
						bRes = m_CollTechniques.TryGetValue(type_id, out techniqueName);
						break;
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QTOF:
						bRes = m_CollTechniques.TryGetValue(type_id, out techniqueName);
						break;
					case (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ:
						bRes = m_CollTechniques.TryGetValue(type_id, out techniqueName);
						break;
				}


				if (!bRes)
				{
					return false;
				}



				// Opening for write fails without throwing when the key is absent, which is why
				// CreateSubKey follows.
				keyTechnique = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MS_TECHNIQUE_KEY, true);

				if (null != keyTechnique)
				{
					keyTechnique.SetValue("ConfiguredMSDevice", techniqueName);
					keyTechnique.Flush();
					bRes = true;
				}
				else
				{
					keyCreateSubKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(MS_TECHNIQUE_KEY);
					if (null != keyCreateSubKey)
					{
						keyCreateSubKey.SetValue("ConfiguredMSDevice", techniqueName);
						keyCreateSubKey.Flush();

						bRes = true;

					}
					else
					{
						bRes = false;
					}
				}



				// The model is written only after the technique name succeeded, through a second
				// handle that is closed at once.
				if ((long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.QqQ == type_id)
				{
					if (bRes)
					{
						Microsoft.Win32.RegistryKey keyModel;
						keyModel = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MS_TECHNIQUE_KEY, true);

						keyModel.SetValue("ConfiguredMSModel", m_strMSModel);
						keyModel.Close();
						keyModel = null;
					}
				}





			}
			catch(Exception)
			{
				bRes = false;
			}
			finally
			{
				if (null != keyTechnique)
				{
					keyTechnique.Close();
					keyTechnique = null;
				}

				if (null != keyCreateSubKey)
				{
					keyCreateSubKey.Close();
					keyCreateSubKey = null;
				}

			}

			return bRes;
		}



		/// <summary>
		/// Reads ConfiguredMSDevice and returns the type id whose technique name equals it; a
		/// missing key or unmatched name gives InvalidMSDevice.
		/// </summary>
		private long GetMSTechnique()
		{
			long typeId = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.InvalidMSDevice;
			Microsoft.Win32.RegistryKey keyTechnique = null;

			try
			{

				string strTechnique = "";

				keyTechnique = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MS_TECHNIQUE_KEY, true);

				if (null != keyTechnique)
				{
					// A missing value makes ToString throw, and the catch returns InvalidMSDevice.
					strTechnique = keyTechnique.GetValue("ConfiguredMSDevice").ToString();

					Dictionary<long, string>.KeyCollection keys = m_CollTechniques.Keys;

					Dictionary<long, string>.KeyCollection.Enumerator key = keys.GetEnumerator();
					while (key.MoveNext())
					{

						string techniqueName = "";
						bool bResult = m_CollTechniques.TryGetValue(key.Current, out techniqueName);
						if (bResult && strTechnique == techniqueName)
						{
							return key.Current;
						}
					}



				}



				return typeId;

			}
			catch(Exception)
			{
				typeId = (long) __MIDL___MIDL_itf_InstIFace_0000_5F_0001.InvalidMSDevice;

			}
			finally
			{
				if (null != keyTechnique)
				{
					keyTechnique.Close();
					keyTechnique = null;
				}

			}

			return typeId;
		}

		/// <summary>
		/// The default value of the HKEY_CLASSES_ROOT host key is read and written through these
		/// helpers.
		/// </summary>
		private bool SetTOFHostKey(string value)
		{
			return SetHostKey(TOFDD_HOST_REGISTRY_KEY, value);
		}

		private string GetTOFHostKey()
		{
			// An empty or blank stored value falls back to the default TOF address.
			string value = GetHostKey(TOFDD_HOST_REGISTRY_KEY).Trim();
			if (value == "")
			{
				return device_default_IP.TOF_IP;
			}
			return value;
		}

		/// <summary>
		/// Opens the key for writing or creates it, then sets its default value as a string; any
		/// exception returns false.
		/// </summary>
		private bool SetHostKey(string keyName, string value)
		{
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName, true);

				if (key != null)
				{
					key.SetValue("", value, Microsoft.Win32.RegistryValueKind.String);
					return true;
				}

				Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(keyName);

				if (key1 != null)
				{
					key1.SetValue("", value, Microsoft.Win32.RegistryValueKind.String);
					return true;
				}

				return false;

			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the key's default value, or an empty string when the key or value is missing,
		/// because ToString on null throws into the catch.
		/// </summary>
		private string GetHostKey(string keyName)
		{
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName, true);

				if (key != null)
				{
					return key.GetValue("").ToString();
				}
				return "";

			}
			catch(Exception)
			{
				return "";
			}
		}


		/// <summary>
		/// Treats CTC support as present when the configuration control and the XML handler can
		/// both be created; the pair is cached in the fields for FillInfoToCTCSDK.
		/// </summary>
		private bool IsCTCInstalled()
		{
			try
			{

				if (null != m_ctlConfig && null != m_objCtcBlobXml)
				{
					return true;
				}

				// The configuration control is taken from a hidden form that hosts it; creating
				// either object throws when its component is unavailable, and the catch turns that
				// into false.
				formdummy objForm = new formdummy();

			  cxmlHandlerClass objctcBlobXml;

				if (null != objForm && null != objForm.axctlConfig1)
				{
					objctcBlobXml = new cxmlHandlerClass();
					if (null != objctcBlobXml)
					{
						m_ctlConfig = objForm.axctlConfig1;
						m_objCtcBlobXml = objctcBlobXml;
						return true;
					}
				}

				return false;




			}
			catch(Exception)
			{
				return false;
			}

		}


		/// <summary>
		/// Writes the COM port and destination folder into the CTC control and saves its
		/// configuration XML to that folder; returns false when CTC support is unavailable or
		/// anything throws.
		/// </summary>
		private bool FillInfoToCTCSDK(double lPort, string Path)
		{
			try
			{
				if (IsCTCInstalled())
				{
					m_ctlConfig.ComPort = Convert.ToInt32(lPort);
					m_ctlConfig.DestPathName = Path;

					MSXML2.IXMLDOMDocument2 config = m_ctlConfig.Config;
					// SaveXML takes the document by ref, so the control's Config is copied to a
					// local first.
					m_objCtcBlobXml.SaveXML(ctcBlobXml.docType.xDTP, Path, ref config, "");

					return true;
				}
				else
				{
					return false;
				}



			}
			catch
			{
				return false;
			}

		}

		#endregion

		#region HostToIPAddress

		/// <summary>
		/// Resolves the name or address, replaces Address with the first resolved address and
		/// returns the first alias, or an empty string on failure or when there is none.
		/// </summary>
		private string GetHostNameFromIP(ref string Address)
		{

			try
			{
				IPHostEntry objHost = Dns.GetHostEntry(Address);
				if (null != objHost)
				{
					if (null != objHost.AddressList && objHost.AddressList.GetLength(0) > 0)
					{
						Address = objHost.AddressList[0].ToString();
					}


					string[] strsAliases = objHost.Aliases;
					if (null != strsAliases && strsAliases.GetLength(0) > 0)
					{
						return strsAliases[0];
					}
				}
			}
			catch(Exception)
			{
			}

			return "";
		}

		/// <summary>
		/// Returns the first address that DNS resolution gives, or an empty string with the
		/// exception message; an empty result list also lands in the catch.
		/// </summary>
		private string GetIPAddress(string HostNameOrAddress, out string ErrMessage)
		{
			ErrMessage = "";

			try
			{
				IPHostEntry objHost = Dns.GetHostEntry(HostNameOrAddress);

				return objHost.AddressList[0].ToString();

			}
			catch (Exception exp)
			{
				ErrMessage = exp.Message;
			}

			return "";

		}

		/// <summary>
		/// True when the reverse lookup succeeds; only a SocketException is mapped to false.
		/// </summary>
		private bool GetHostByAddress(string IP)
		{

			try
			{
				Dns.GetHostByAddress(IP);

			}
			catch (SocketException)
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Trims the input, treats blank as "localhost", and replaces Address with the first
		/// address it resolves to; on failure the message ends with " : " and the name tried.
		/// </summary>
		private bool ValidateIP(ref string Address, out string errMessage)
		{
			this.Cursor = Cursors.WaitCursor;

			errMessage = "";
			string strTemp = "";

			Address = Address.Trim();
			if (Address == "")
			{
				Address = "localhost";
			}

			// A host name is replaced by its resolved address, so the text box and saved
			// attributes always hold the resolved form.
			strTemp = GetIPAddress(Address, out errMessage).Trim();
			if (strTemp == "")
			{
				errMessage = errMessage + " : " + Address;
				this.Cursor = Cursors.Default;
				return false;
			}

			Address = strTemp;
			this.Cursor = Cursors.Default;

			return true;

		}

		/// <summary>
		/// Appends a line for the address to the system HOSTS file only when a reverse lookup of
		/// that address fails; each successful check that reaches this point can add another line.
		/// </summary>
		private void AppendHOSTSEntry(string strIP, string strDeviceName, string strReserved)
		{

			if (GetHostByAddress(strIP))
			{
				return;
			}


			string strFile = "";


			try
			{
				// For address A and tag "LC" the line reads "A   LCA   #Added by Instrument
				// Configuration" followed by the current time.
				string line;
				//prepare the entry
				line = strIP + "   " + strDeviceName + strIP + strReserved + "   #Added by Instrument Configuration " + System.DateTime.Now.ToString();

				// The path is under the Windows system directory at drivers\etc\HOSTS; a missing
				// file gives a warning instead of creating one.
				strFile = System.Environment.SystemDirectory + "\\drivers\\etc\\HOSTS";

				if (System.IO.File.Exists(strFile))
				{
					//append entry to host file..
          using (StreamWriter sw = System.IO.File.AppendText(strFile))
					{
						// An empty line is written first so the entry never joins a last line that
						// has no trailing newline.
						sw.WriteLine();
						sw.WriteLine(line);
						sw.Flush();
						sw.Close();
					}

				}
				else
				{
					WarnMsgBox("Unable to append entry to " + strFile);
				}


			}
			catch(Exception exp)
			{
				WarnMsgBox("Unable to append entry to " + strFile + "\n\n" + exp.Message);
			}

		}


		#endregion




		#endregion

	}

} // namespace Agilent.MSAcquisition.InstrumentCfg
