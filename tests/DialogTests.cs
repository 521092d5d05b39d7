using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Agilent.MSAcquisition.InstrumentCfg;
using T = INSTIFACETYPELIBLib.__MIDL___MIDL_itf_InstIFace_0000_5F_0001;

namespace InstrumentCfg.Tests
{
	[TestFixture]
	public class DialogTests : Dialog
	{
		[Test]
		public void Start_SwitchLetsOkGoOnWithoutSpectrometer()
		{
			form1 form = Open();
			// With no spectrometer chosen and no switch, OK gives only the selection prompt, the
			// dialog stays open and no instrument file is written.
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { "Select Mass Spectrometer device in the configuration.\n\n" }));
			Assert.IsTrue(form.Visible);
			Assert.IsFalse(File.Exists(InstrumentFile));
			form.Close();

			// The /allowlconly switch lets the same OK succeed with no spectrometer, and a
			// successful OK disposes the form.
			form = Open("/allowlconly");
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void TechniqueFiles_EnableOnlyTheKindsTheyName()
		{
			// After these two writes only QTOF.xml names a technique with a TypeID; the asserts
			// expect that QTOF alone is enabled and that no message box shows.
			File.Delete(Path.Combine(TechniqueFolder, "QqQ.xml"));
			File.WriteAllText(Path.Combine(TechniqueFolder, "TOF.xml"), "<Techniques><Technique><Name>TOF</Name></Technique></Techniques>");
			form1 form = Open();
			Assert.IsEmpty(Shown);
			Assert.IsTrue(Get<RadioButton>(form, "radioButtonQTOF").Enabled);
			Assert.IsFalse(Get<RadioButton>(form, "radioButtonQqQ").Enabled);
			Assert.IsFalse(Get<RadioButton>(form, "radioButtonTOF").Enabled);
			Assert.IsFalse(Get<TextBox>(form, "textBoxIPTOF").Enabled);
			form.Close();

			// One file may list several techniques: this TOF.xml names QqQ with type 4 and TOF
			// with type 2, and both radio buttons become enabled.
			File.WriteAllText(Path.Combine(TechniqueFolder, "TOF.xml"), "<Techniques><Technique><Name>QqQ</Name><TypeID>4</TypeID></Technique><Technique><Name>TOF</Name><TypeID>2</TypeID></Technique></Techniques>");
			form = Open();
			Assert.IsTrue(Get<RadioButton>(form, "radioButtonQqQ").Enabled);
			Assert.IsTrue(Get<RadioButton>(form, "radioButtonTOF").Enabled);
		}

		[Test]
		public void Ok_SavesTheChoicesThatTheNextLoadShows()
		{
			form1 form = Open();
			Get<TextBox>(form, "textBoxInstName").Text = "Bench";
			Choose(form, "QTOF", "127.0.0.5");
			Check(form, "checkBoxLC", "textBoxIPLC", "127.0.0.6");
			Check(form, "checkBoxADC", "textBoxIPADC", "127.0.0.7");
			Check(form, "checkBoxCTC", "textBoxCOMPortCTC", "3");
			ProgressBar progress = Get<ProgressBar>(form, "progressBar1");
			// A successful OK leaves the progress bar at 100 and writes the chosen spectrometer
			// kind to ConfiguredMSDevice under the technique key.
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
			Assert.AreEqual(100, progress.Value);
			Assert.AreEqual("QTOF", Registered("ConfiguredMSDevice"));

			// Reopening reads the saved instrument back, so every name, choice, address and port
			// shows as it was entered.
			form = Open();
			Assert.IsEmpty(Shown);
			Assert.AreEqual("Bench", Get<TextBox>(form, "textBoxInstName").Text);
			Assert.IsTrue(Get<RadioButton>(form, "radioButtonQTOF").Checked);
			Assert.AreEqual("127.0.0.5", Get<TextBox>(form, "textBoxIPQTOF").Text);
			Assert.IsTrue(Get<CheckBox>(form, "checkBoxLC").Checked);
			Assert.AreEqual("127.0.0.6", Get<TextBox>(form, "textBoxIPLC").Text);
			Assert.IsTrue(Get<CheckBox>(form, "checkBoxADC").Checked);
			Assert.AreEqual("127.0.0.7", Get<TextBox>(form, "textBoxIPADC").Text);
			Assert.IsTrue(Get<CheckBox>(form, "checkBoxCTC").Checked);
			Assert.AreEqual("3", Get<TextBox>(form, "textBoxCOMPortCTC").Text);
		}

		[Test]
		public void DeviceChoices_EnableTheirBoxes()
		{
			form1 form = Open();
			// Each entry is "checkbox suffix:textbox suffix"; for example "CTC:COMPortCTC" gives
			// checkBoxCTC and textBoxCOMPortCTC.
			foreach (string device in new[] { "LC:IPLC", "ADC:IPADC", "CTC:COMPortCTC" })
			{
				CheckBox box = Get<CheckBox>(form, "checkBox" + device.Split(':')[0]);
				TextBox text = Get<TextBox>(form, "textBox" + device.Split(':')[1]);
				box.Checked = true;
				Assert.IsTrue(text.Enabled, device);
				box.Checked = false;
				Assert.IsFalse(text.Enabled, device);
			}
			// The radio buttons exclude each other: checking TOF unchecks QqQ, and the address box
			// follows its button.
			Get<RadioButton>(form, "radioButtonQqQ").Checked = true;
			Assert.IsTrue(Get<TextBox>(form, "textBoxIPQqQ").Enabled);
			Get<RadioButton>(form, "radioButtonTOF").Checked = true;
			Assert.IsFalse(Get<TextBox>(form, "textBoxIPQqQ").Enabled);
			Assert.IsTrue(Get<TextBox>(form, "textBoxIPTOF").Enabled);
		}

		[Test]
		public void AddressCheck_ResolvesTheBoxOrShowsTheErrorAndStopsOk()
		{
			form1 form = Open();
			Choose(form, "TOF", "127.0.0.5");
			TextBox box = Check(form, "checkBoxLC", "textBoxIPLC", " ");
			Leave(form, box);
			Assert.AreEqual("127.0.0.1", box.Text);
			Assert.AreEqual("", ErrorOf(form, box));

			// The .invalid domain never resolves, so the error ends with " : " and the typed name,
			// and OK then shows no box, keeps the dialog open and registers nothing.
			box.Text = "nohost.invalid";
			Leave(form, box);
			StringAssert.EndsWith(" : nohost.invalid", ErrorOf(form, box));
			Assert.IsEmpty(Press(form, "buttonOK"));
			Assert.IsTrue(form.Visible);
			Assert.IsNull(Registered("ConfiguredMSDevice"));
		}

		[Test]
		public void ComPortCheck_StopsOkWhenNotANumberOrOutsideOneToSixteen()
		{
			form1 form = Open("/allowlconly");
			// The port is also checked by OK itself, not only on leaving; a non-number gives an
			// error that starts with the typed text and " : ".
			TextBox port = Check(form, "checkBoxCTC", "textBoxCOMPortCTC", "x");
			Assert.IsEmpty(Press(form, "buttonOK"));
			StringAssert.StartsWith("x : ", ErrorOf(form, port));

			// Spaces around a number are accepted.
			port.Text = " 4 ";
			Leave(form, port);
			Assert.AreEqual("", ErrorOf(form, port));
			// 0 and 17 lie just outside 1 to 16, and each stops OK with the range message; 16, the
			// top of the range, succeeds.
			foreach (string outside in new[] { "0", "17" })
			{
				port.Text = outside;
				Assert.IsEmpty(Press(form, "buttonOK"));
				Assert.AreEqual("Input number between 1 - 16", ErrorOf(form, port));
			}
			Assert.IsFalse(File.Exists(InstrumentFile));
			port.Text = "16";
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
		}

		[Test]
		public void QqQ_FailsWithoutAModelAndSavesItWithOne()
		{
			form1 form = Open();
			Choose(form, "QqQ", "127.0.0.6");
			ProgressBar progress = Get<ProgressBar>(form, "progressBar1");
			var boxes = Press(form, "buttonOK");
			StringAssert.Contains("did not report its model", boxes[0]);
			Assert.AreEqual("Instrument configuration failed.", boxes[1]);
			Assert.AreEqual(0, progress.Value);
			Assert.IsFalse(File.Exists(InstrumentFile));
			Assert.IsNull(Registered("ConfiguredMSDevice"));

			Get<TextBox>(form, "textBoxIPQqQ").Text = "127.0.0.5";
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
			Assert.AreEqual("QqQ", Registered("ConfiguredMSDevice"));
			Assert.AreEqual("QQQ-1", Registered("ConfiguredMSModel"));
		}

		[Test]
		public void Ctc_OkSavesTheControlsConfigurationInTheInstrumentFolder()
		{
			form1 form = Open("/allowlconly");
			Check(form, "checkBoxCTC", "textBoxCOMPortCTC", "3");
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
			// SaveXML names the file after the document type; the destination folder the control
			// receives ends in instr\default.
			string xml = File.ReadAllText(Path.Combine(InstrumentFolder, "xDTP.xml"));
			StringAssert.Contains("<ComPort>3</ComPort>", xml);
			StringAssert.Contains("instr\\default</DestPathName>", xml);
		}

		[Test]
		public void ContextMenu_OpensOnlyWithTheSwitchAndClearsTheSpectrometer()
		{
			form1 form = Open();
			// Without the switch the context menu does not stay visible.
			form.ContextMenuStrip.Show(form, Point.Empty);
			Assert.IsFalse(form.ContextMenuStrip.Visible);
			form.Close();

			form = Open("/allowlconly");
			Get<RadioButton>(form, "radioButtonTOF").Checked = true;
			form.ContextMenuStrip.Show(form, Point.Empty);
			Assert.IsTrue(form.ContextMenuStrip.Visible);
			// What a click on the item raises; Mono's PerformClick does not reach the strip.
			typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.ContextMenuStrip, new object[] { new ToolStripItemClickedEventArgs(form.ContextMenuStrip.Items[0]) });
			// Clicking the menu item unchecks the chosen spectrometer.
			Assert.IsFalse(Get<RadioButton>(form, "radioButtonTOF").Checked);
		}

		[Test]
		public void Cancel_ClosesWithoutSaving()
		{
			form1 form = Open();
			Choose(form, "TOF", "127.0.0.5");
			// Cancel shows no box, disposes the form and leaves neither file nor registry value
			// behind.
			Assert.IsEmpty(Press(form, "buttonCancel"));
			Assert.IsTrue(form.IsDisposed);
			Assert.IsFalse(File.Exists(InstrumentFile));
			Assert.IsNull(Registered("ConfiguredMSDevice"));
		}

		[Test]
		public void Help_AsksForTheInstrumentTopicOfTheSystemHelpFile()
		{
			form1 form = Open();
			HelpProvider help = (HelpProvider) Field(form, "helpProvider1");
			Assert.AreEqual(new CSysUtilsWrapper().GetPicardHelpFile(), help.HelpNamespace);
			// The keyword is a topic id in the help file that CSysUtilsWrapper names.
			Assert.AreEqual("56160", help.GetHelpKeyword(form));
			Assert.AreEqual(HelpNavigator.TopicId, help.GetHelpNavigator(form));
		}

		[Test]
		public void Load_WithoutAnInstrumentShowsWhyAndCloses()
		{
			// Without PICARD_CUSTOMER_HOME, GetInstrIMO returns an error and no instrument; the
			// dialog shows it and disposes itself.
			System.Environment.SetEnvironmentVariable("PICARD_CUSTOMER_HOME", null);
			form1 form = Open();
			StringAssert.StartsWith("Unable to access instrument", Shown[0]);
			Assert.IsTrue(form.IsDisposed);
		}

		[Test]
		public void Load_ReportsAKeyWithoutDriverAndLeavesItOut()
		{
			// Store(false, ...) writes the Device key but no dd file, so loading the driver fails;
			// LC stays unchecked and keeps its default address.
			Store(false, T.Agilent1100Device);
			form1 form = Open();
			StringAssert.StartsWith("Unable to open device driver \nType Id = " + (int) T.Agilent1100Device, Shown[0]);
			Assert.IsFalse(Get<CheckBox>(form, "checkBoxLC").Checked);
			Assert.AreEqual(device_default_IP.LC_IP, Get<TextBox>(form, "textBoxIPLC").Text);
		}

		[Test]
		public void Load_ShowsTofWhenSeveralSpectrometersAreStored()
		{
			// With three spectrometer keys stored, only TOF is expected to be checked.
			Store(true, T.QqQ, T.QTOF, T.TOF);
			form1 form = Open();
			Assert.IsTrue(Get<RadioButton>(form, "radioButtonTOF").Checked);
			Assert.IsFalse(Get<RadioButton>(form, "radioButtonQTOF").Checked);
			Assert.IsFalse(Get<RadioButton>(form, "radioButtonQqQ").Checked);
			// No technique is registered, and the stored address is shown all the same.
			Assert.AreEqual("127.0.0.5", Get<TextBox>(form, "textBoxIPTOF").Text);
		}

		[Test]
		public void Ok_KeepsOtherDeviceTypesAndDropsAnUncheckedDevice()
		{
			// Type 99 matches no control. The session clears every Device key, yet after OK the
			// keys of types 5 and 99 are stored again while unchecked ADC (type 6) is gone.
			Store(true, T.Agilent1100Device, T.Agilent35900Device, (T) 99);
			form1 form = Open("/allowlconly");
			Get<CheckBox>(form, "checkBoxADC").Checked = false;
			Assert.That(Press(form, "buttonOK"), Is.EqualTo(new[] { Success }));
			Assert.That(StoredTypes(), Is.EquivalentTo(new[] { "" + (int) T.Agilent1100Device, "99" }));
		}
	}
}
