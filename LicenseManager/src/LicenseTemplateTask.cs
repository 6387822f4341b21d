/*
 * Wizard step that creates a per-assembly template folder and saves four starting license
 * templates into it, each bound to the assembly name from shared data. One template has no limits,
 * and the others carry a LicenseServerLimit, an ActivationLimit and a TrialLimit.
 */
using System;
using System.IO;
using Elrora.Licensing;
using Elrora.Windows.Forms.Wizard;

public class LicenseTemplateTask : Task
{

   public LicenseTemplateTask()
   {
   }

   protected override bool Execute()
   {
      string assemblyName = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] as string;
      // The folder path is the template root, a separator and the assembly name. The folder is
      // created only when absent, and each template is saved as its own file inside it.
      string templateFolder = String.Concat(AppPaths.TemplateFolder, StringDecryptor.Decrypt("\u0006"), assemblyName);
      if(!Directory.Exists(templateFolder))
         Directory.CreateDirectory(templateFolder);
      LicenseTemplate licenseTemplate = new LicenseTemplate();
      licenseTemplate.Assembly = assemblyName;
      licenseTemplate.Name = StringDecryptor.Decrypt("\u0018;)39");
      licenseTemplate.Description = String.Concat(StringDecryptor.Decrypt(""), 
         assemblyName);
      // The first file name is fixed, while the later three are built from each template's Name.
      licenseTemplate.Save(String.Concat(templateFolder, StringDecryptor.Decrypt("\u0006\u0018;)39t63.")));
      licenseTemplate = new LicenseTemplate();
      licenseTemplate.Assembly = assemblyName;
      licenseTemplate.Name = StringDecryptor.Decrypt("\u001639?4)?z\t?(,?(");
      licenseTemplate.Description = String.Concat(StringDecryptor.Decrypt(""), assemblyName, StringDecryptor.Decrypt(""));
      licenseTemplate.Limits.Add(new LicenseServerLimit(StringDecryptor.Decrypt(""), 5));
      licenseTemplate.Save(String.Concat(templateFolder, StringDecryptor.Decrypt("\u0006"), licenseTemplate.Name, StringDecryptor.Decrypt("t63.")));
      licenseTemplate = new LicenseTemplate();
      licenseTemplate.Assembly = assemblyName;
      licenseTemplate.Name = StringDecryptor.Decrypt("");
      licenseTemplate.Description = String.Concat(StringDecryptor.Decrypt(""), assemblyName, StringDecryptor.Decrypt(""));
      // The activation limit records DateTime.Now at the moment the template is built.
      licenseTemplate.Limits.Add(
         new ActivationLimit(StringDecryptor.Decrypt(""), 3, 
            System.DateTime.Now));
      licenseTemplate.Save(String.Concat(templateFolder, StringDecryptor.Decrypt("\u0006"), licenseTemplate.Name, StringDecryptor.Decrypt("t63.")));
      licenseTemplate = new LicenseTemplate();
      licenseTemplate.Assembly = assemblyName;
      licenseTemplate.Name = StringDecryptor.Decrypt("ijz\u001E;#z\u000E(3;6");
      licenseTemplate.Description = String.Concat(StringDecryptor.Decrypt(""), assemblyName, 
         StringDecryptor.Decrypt(""));
      // The trial window starts now and ends 30 days later. The two DateTime.Now reads are
      // separate, so the span can exceed 30 days by the few ticks between them.
      TrialLimit trialLimit = new TrialLimit(
         StringDecryptor.Decrypt("\u000E23)z3)z;z.(3;6z,?()354tz\n6?;)?z(?=3).?(t"), 
         StringDecryptor.Decrypt(""), true, null, System.DateTime.Now, 
         System.DateTime.Now + TimeSpan.FromDays(30), null, null);
      licenseTemplate.Limits.Add(trialLimit);
      licenseTemplate.Save(String.Concat(templateFolder, StringDecryptor.Decrypt("\u0006"), licenseTemplate.Name, StringDecryptor.Decrypt("t63.")));

      return true;
   }

   public override string GetTaskDescription(bool presentTense)
   {
      return String.Format(StringDecryptor.Decrypt(""), (presentTense? 
         StringDecryptor.Decrypt("\u0019(?;.34="): StringDecryptor.Decrypt("\u0019(?;.?")));
   }
}
