/*
 * Tests the licensing library from end to end. It covers signing keys that are saved, loaded,
 * exported and used to sign and verify licenses, trial limits, templates, packs signed from a key
 * folder and config values. It also covers ExtendedLicenseProvider, reached through
 * LicenseManager.Validate on an assembly emitted at run time. Each test instance gets its own
 * temporary folder, made in the constructor and deleted with its contents by Dispose. The one test
 * that changes the static ExtendedLicense.KeyFolder sets it back in a finally block.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Elrora.Licensing;
using Elrora.Licensing.Configuration;
using Xunit;

namespace Tests.Licensing
{
	public class LicensingTests : IDisposable
	{
		/// <summary>
		/// The GUID in "N" form is 32 hex digits with no dashes, so repeated or parallel runs never
		/// pick the same folder name.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "licensing-tests-" + Guid.NewGuid().ToString("N"));

		public LicensingTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Builds an unsigned license for the given assembly name, holding one server limit of 5
		/// users. The tamper test casts Limits[0] back to LicenseServerLimit, so this limit must
		/// stay first.
		/// </summary>
		static ExtendedLicense NewLicense(string assembly)
		{
			ExtendedLicense license = new ExtendedLicense();
			license.AssemblyName = assembly;
			license.Limits.Add(new LicenseServerLimit("http://127.0.0.1/server", 5));
			return license;
		}

		[Fact]
		public void KeyPairIsSavedLoadedAndExported()
		{
			LicenseSigningKey key = new LicenseSigningKey();
			string keyFile = Path.Combine(_folder, "Widget.key");
			string publicFile = Path.Combine(_folder, "Widget.plsk");
			// The private key file and the exported public file are written side by side, and the
			// loads below read each one back.
			key.Save(keyFile);
			key.Export(publicFile);

			LicenseSigningKey loaded = new LicenseSigningKey();
			loaded.Load(keyFile);
			// Location is compared with the normalized full path of the file, and Version must
			// come back as 2.0 after a load.
			Assert.Equal(Path.GetFullPath(keyFile), loaded.Location);
			Assert.Equal(new Version(2, 0), loaded.Version);
			ExtendedLicense license = NewLicense("Widget");
			loaded.Sign(license);

			LicenseSigningKey publicKey = new LicenseSigningKey();
			publicKey.Load(publicFile);
			// The public half alone must verify what the private key signed.
			Assert.True(publicKey.Verify(license));
			Assert.DoesNotContain("<D>", File.ReadAllText(publicFile));
			// A key loaded from the exported file must refuse to sign. Any exception type passes.
			Assert.ThrowsAny<Exception>(() => publicKey.Sign(NewLicense("Widget")));
		}

		[Fact]
		public void SignedLicenseIsAcceptedAndRefusedWhenTamperedOrCheckedAgainstAnotherKey()
		{
			LicenseSigningKey key = new LicenseSigningKey();
			ExtendedLicense license = NewLicense("Widget");
			// An unsigned license fails verification before Sign is ever called.
			Assert.False(key.Verify(license));
			key.Sign(license);
			Assert.True(key.Verify(license));
			// A second new key must reject the signature, so each new LicenseSigningKey has to
			// differ from the first.
			Assert.False(new LicenseSigningKey().Verify(license));

			// Raising the serial number alone breaks the signature. Lowering it again restores the
			// license, so the user count change that follows is the only difference in the last
			// check.
			license.SerialNumber++;
			Assert.False(key.Verify(license));
			license.SerialNumber--;
			((LicenseServerLimit)license.Limits[0]).Users = 50;
			Assert.False(key.Verify(license));
		}

		[Fact]
		public void TrialLimitRefusesALicensePastItsEnd()
		{
			ExtendedLicense license = new ExtendedLicense();
			// The trial ran from 31 days ago until yesterday, so Validate refuses it. Moving
			// Expires to tomorrow lets the same limit pass, which shows that the end date decides
			// the result here.
			TrialLimit trial = new TrialLimit("Trial", "http://127.0.0.1/buy", true, null, DateTime.Now.AddDays(-31), DateTime.Now.AddDays(-1), null, null);
			license.Limits.Add(trial);
			// A license holding a TrialLimit counts as a trial, and GetTrialLimit returns that
			// same instance, not a copy.
			Assert.True(license.IsTrial);
			Assert.Same(trial, license.GetTrialLimit());
			Assert.False(trial.Validate(license));
			trial.Expires = DateTime.Now.AddDays(1);
			Assert.True(trial.Validate(license));
		}

		[Fact]
		public void TemplateIsSavedLoadedAndMakesLicenses()
		{
			LicenseTemplate template = new LicenseTemplate();
			template.Assembly = "Widget";
			template.Name = "Trial";
			template.Description = "30 days";
			// The expiry has milliseconds so the test can check that save and load keep it
			// exactly. Assert.Equal on DateTime compares ticks and ignores Kind.
			DateTime expires = new DateTime(2030, 1, 2, 3, 4, 5, 678, DateTimeKind.Local);
			template.Limits.Add(new TrialLimit("Trial", "http://127.0.0.1/buy", true, null, DateTime.Now, expires, null, null));
			string file = Path.Combine(_folder, "Trial.template");
			template.Save(file);

			LicenseTemplate loaded = LicenseTemplate.Load(file);
			Assert.Equal("Trial", loaded.Name);
			Assert.Equal("30 days", loaded.Description);
			Assert.Equal("Widget", loaded.Assembly);
			Assert.Equal(expires, ((TrialLimit)loaded.Limits[0]).Expires);

			// CreateLicense gives the license its own limit objects, which carry the template's
			// values such as the purchase URL.
			ExtendedLicense license = loaded.CreateLicense();
			Assert.Equal("Widget", license.AssemblyName);
			Assert.NotSame(loaded.Limits[0], license.Limits[0]);
			Assert.Equal("http://127.0.0.1/buy", license.GetTrialLimit().PurchaseUrl);
			// GetCreationTemplate finds, from the license alone, the template that made it and
			// reports that template's file path.
			Assert.Equal(Path.GetFullPath(file), LicenseTemplate.GetCreationTemplate(license).Location);
		}

		[Fact]
		public void PackIsSavedSignedWithTheKeyFolderKeyAndReopened()
		{
			// KeyFolder is static, so the finally block sets it to null even when an assertion
			// fails.
			string previous = ExtendedLicense.KeyFolder;
			ExtendedLicense.KeyFolder = _folder;
			try
			{
				LicenseSigningKey key = new LicenseSigningKey();
				key.Save(Path.Combine(_folder, "Widget.key"));
				key.Export(Path.Combine(_folder, "Widget.plsk"));
				// GetSigningKey looks up an assembly's key by name in KeyFolder, and here it finds
				// Widget.key.
				Assert.Equal(Path.GetFullPath(Path.Combine(_folder, "Widget.key")), LicenseSigningKey.GetSigningKey("Widget").Location);

				ExtendedLicensePack pack = new ExtendedLicensePack();
				// The first entry's assembly name carries a version suffix. The second names an
				// assembly with no key in the folder.
				pack.Add(NewLicense("Widget, Version=1.0.0.0"));
				pack.Add(NewLicense("Other"));
				string file = Path.Combine(_folder, "customer.licenses");
				// Nothing was signed before Save. After reloading, the first license verifies
				// against the Widget key even with its version suffix, while Other fails against
				// it.
				pack.Save(file);

				ExtendedLicensePack reopened = ExtendedLicensePack.Load(file);
				Assert.Equal(2, reopened.Count);
				Assert.Equal(pack[0].SerialNumber, reopened[0].SerialNumber);
				Assert.True(key.Verify(reopened[0]));
				Assert.False(key.Verify(reopened[1]));
			}
			finally
			{
				ExtendedLicense.KeyFolder = null;
				// Setting null must not leave the test folder in place, so the getter falls back
				// to some other value.
				Assert.NotEqual(_folder, ExtendedLicense.KeyFolder);
			}
		}

		[Fact]
		public void ConfigValuesAreReadBackThroughConfigSettings()
		{
			string file = Path.Combine(_folder, "app.config");
			// ConfigReadWriter writes the file, and the static ConfigSettings readers read it back
			// by path. SetValues stores a list under a single key.
			ConfigReadWriter config = new ConfigReadWriter(file);
			config.SetValue("Folder", "/data");
			config.SetValue("Offline", "false");
			config.SetValues("Recent", new string[] { "a", "b" });

			Assert.Equal("/data", ConfigSettings.GetSetting("Folder", "none", file));
			// The bool read parses the stored "false". A key that is not there returns the default
			// passed in, true.
			Assert.False(ConfigSettings.GetSetting("Offline", true, file));
			Assert.True(ConfigSettings.GetSetting("Missing", true, file));
			Assert.Equal(new string[] { "a", "b" }, ConfigSettings.GetSettings("Recent", file));

			// Replacing a list drops the old entries rather than adding to them. After
			// RemoveValue, the string read falls back to its default and the list read returns
			// null.
			config.SetValues("Recent", new string[] { "c" });
			config.RemoveValue("Folder");
			Assert.Equal(new string[] { "c" }, ConfigSettings.GetSettings("Recent", file));
			Assert.Equal("none", ConfigSettings.GetSetting("Folder", "none", file));
			Assert.Null(ConfigSettings.GetSettings("Folder", file));
		}

		/// <summary>
		/// Emits an assembly that embeds the public key as a .plsk resource and holds a
		/// type licensed through ExtendedLicenseProvider, as a protected project does.
		/// </summary>
		Type EmitLicensedType(LicenseSigningKey key)
		{
			string name = "Licensed" + Guid.NewGuid().ToString("N");
			string publicFile = Path.Combine(_folder, name + ".plsk");
			// The public key is embedded as a resource named after the assembly, ending in .plsk.
			key.Export(publicFile);
			// Save access with _folder as the directory writes the DLL into the test folder. The
			// GUID name keeps each emitted assembly distinct within the process, since a loaded
			// assembly stays loaded.
			AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, _folder);
			ModuleBuilder module = assembly.DefineDynamicModule(name, name + ".dll");
			module.DefineManifestResource(name + ".plsk", new MemoryStream(File.ReadAllBytes(publicFile)), ResourceAttributes.Public);
			TypeBuilder type = module.DefineType("Widget", TypeAttributes.Public);
			// This attribute is what makes LicenseManager.Validate pass the type to
			// ExtendedLicenseProvider.
			type.SetCustomAttribute(new CustomAttributeBuilder(typeof(LicenseProviderAttribute).GetConstructor(new Type[] { typeof(Type) }), new object[] { typeof(ExtendedLicenseProvider) }));
			type.CreateType();
			assembly.Save(name + ".dll");
			// Loading from disk, rather than using the builder's type, gives a type whose assembly
			// has a file location, so a license file next to it can be found.
			return Assembly.LoadFrom(Path.Combine(_folder, name + ".dll")).GetType("Widget");
		}

		[Fact]
		public void ProviderAcceptsASignedLicenseBesideTheAssemblyAndRefusesAnExpiredOne()
		{
			LicenseSigningKey key = new LicenseSigningKey();
			Type type = EmitLicensedType(key);
			// The pack is saved as Widget.xml in the same folder as the emitted DLL. The emitted
			// type is also named Widget.
			string file = Path.Combine(_folder, "Widget.xml");
			// Before any license file exists, validation must throw.
			Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(type, null));

			ExtendedLicense license = new ExtendedLicense();
			license.AssemblyName = type.Assembly.GetName().Name;
			// The trial is expired but properly signed, so a valid signature alone is not enough
			// and validation still throws.
			license.Limits.Add(new TrialLimit("Trial", null, true, null, DateTime.Now.AddDays(-31), DateTime.Now.AddDays(-1), null, null));
			key.Sign(license);
			ExtendedLicensePack pack = new ExtendedLicensePack();
			pack.Add(license);
			pack.Save(file);
			Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(type, null));

			// Changing Expires breaks the old signature, so the license is signed again and the
			// pack saved again before the provider reads it.
			license.GetTrialLimit().Expires = DateTime.Now.AddDays(1);
			key.Sign(license);
			pack.Save(file);
			// Validate returns the license it accepted, and its serial number matches the one
			// saved.
			ExtendedLicense found = (ExtendedLicense)System.ComponentModel.LicenseManager.Validate(type, null);
			Assert.Equal(license.SerialNumber, found.SerialNumber);
			Assert.True(found.IsTrial);
		}

		[Fact]
		public void ValidateOnLicenseSigningKeyThrowsWithNoLicense()
		{
			// The provider's cached result for this type is cleared first, so an outcome from an
			// earlier test cannot decide this one.
			ExtendedLicenseProvider.ResetCacheForType(typeof(LicenseSigningKey));
			Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(LicenseSigningKey), new LicenseSigningKey()));
		}
	}
}
