/*
 * Runs in the "LicenseManager" collection. StandIn starts the LicenseServer program as a child
 * process on a free loopback port, and the tests point either LicensingService or the
 * ActivationForm.ServerSetting value at it. Sandbox and Sandbox.OpenMainWindow supply the main
 * window. Each Dialogs.Window callback drives the ActivationForm it is given, and the test then
 * asserts that dialogs.Unexpected is empty.
 */
using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Elrora.Licensing;
using Elrora.Licensing.Configuration;
using Tests.LicenseManager;
using Xunit;

namespace Tests.Activation
{
	/// <summary>
	/// Activation against the licence-server stand-in, the licence information dialog and the trial
	/// commands, on a main window created directly, behind the program's licence check.
	/// </summary>
	[Collection("LicenseManager")]
	public class ActivationTests
	{
		[Fact]
		public void TheLicenceServerStandInRefusesEachCallOfLicensingService()
		{
			// The extra-arguments string is empty. Each of the three SOAP calls must fail with a
			// SoapException whose message contains "refused".
			using (StandIn server = new StandIn("LicenseServer", ""))
			using (LicensingService service = new LicensingService("http://127.0.0.1:" + server.Port + "/licensing"))
			{
				Assert.Contains("refused", Assert.ThrowsAny<SoapException>(() => service.Validate("1234", "machine", "")).Message);
				Assert.Contains("refused", Assert.ThrowsAny<SoapException>(() => service.Register("1234", "machine")).Message);
				Assert.Contains("refused", Assert.ThrowsAny<SoapException>(() => service.Unregister("1234", "machine")).Message);
			}
		}

		[Fact]
		public void ActivateLicenseShowsTheLicenceServersRefusal()
		{
			using (StandIn server = new StandIn("LicenseServer", ""))
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// The setting is removed again in the finally block.
				// ActivationWithoutAServerSettingSaysSoAndCallsNoServer runs in the same
				// collection and depends on the value being absent.
				new ConfigReadWriter("").SetValue(ActivationForm.ServerSetting, "http://127.0.0.1:" + server.Port + "/licensing");
				try
				{
					LicenseEditorForm document = main.CreateChildWindow(false);
					ExtendedLicense license = document.GetSelectedLicense();
					// The added limit gives activation a MachineId to fill. The final assertion
					// checks that it stays null after the refusal.
					ActivationLimit limit = new ActivationLimit();
					license.Limits.Add(limit);
					string status = null;
					// The status text is copied inside the callback, before CloseButton closes the
					// form, so it can be checked after ActivateLicense returns.
					using (Dialogs dialogs = new Dialogs(Dialogs.Window<ActivationForm>(form =>
					{
						form.SerialBox.Text = license.AbsoluteSerialNumber.ToString();
						form.ActivateButton.PerformClick();
						status = form.StatusLabel.Text;
						form.CloseButton.PerformClick();
					})))
					{
						main.ActivateLicense();
						Assert.Empty(dialogs.Unexpected);
					}
					Assert.StartsWith("The license server refused the activation", status);
					Assert.Null(limit.MachineId);
				}
				finally
				{
					new ConfigReadWriter("").RemoveValue(ActivationForm.ServerSetting);
				}
			}
		}

		[Fact]
		public void ActivationWithoutAServerSettingSaysSoAndCallsNoServer()
		{
			// The form is built directly, without a Sandbox, and no ServerSetting exists, so
			// Activate returns false and the status names the missing setting.
			using (ActivationForm form = new ActivationForm(new ExtendedLicense(), "1"))
			{
				Assert.False(form.Activate());
				Assert.Contains(ActivationForm.ServerSetting, form.StatusLabel.Text);
			}
		}

		[Fact]
		public void ShowLicenseInfoShowsThisMachinesId()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				string info = null;
				using (Dialogs dialogs = new Dialogs(Dialogs.Window<ActivationForm>(form =>
				{
					info = form.InfoLabel.Text;
					form.CloseButton.PerformClick();
				})))
				{
					// ShowLicenseInfo shows an ActivationForm, and the callback copies InfoLabel
					// before closing it.
					main.ShowLicenseInfo(null);
					Assert.Empty(dialogs.Unexpected);
				}
				Assert.Contains(ActivationLimit.CurrentMachineId, info);
			}
		}

		[Fact]
		public void TheTrialCommandsEndAtTheProgramsLicenceCheck()
		{
			using (Sandbox box = new Sandbox())
			using (MainForm2 main = Sandbox.OpenMainWindow())
			{
				// --No licence for the License Manager exists: each command stops at the check, before its dialog.
				Assert.Throws<LicenseException>(() => main.ShowBuyNowDialog());
				Assert.Throws<LicenseException>(() => main.ShowSelectLicenseDialog());
				Assert.Throws<LicenseException>(() => main.ShowRegistrationDialog());
			}
		}
	}
}
