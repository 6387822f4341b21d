using System;
using System.Windows.Forms;
using Elrora.Licensing.Configuration;
using Elrora.Windows.Forms.Wizard;

public class ConfigValueTask : Task
{
   /// <summary>
   /// Provides a reference to the configuration handler for the appropriate .config file.
   /// </summary>
   internal ConfigReadWriter ConfigStore = null;

   /// <summary>
   /// Provides a reference to the setting that will be changed by this task.
   /// </summary>
   internal string KeyText = null;

   /// <summary>
   /// Provids a reference to the value to which the setting will be set.
   /// </summary>
   internal string ValueText = null;


   public ConfigValueTask(ConfigReadWriter config, string setting, string value)
   {
      ConfigSource = config;
      SettingKey = setting;
      SettingValue = value;
   }

   public ConfigReadWriter ConfigSource
   {
      get
      {
         return ConfigStore;
      }
      set
      {
         ConfigStore = value;
      }
   }

   public string SettingKey
   {
      get
      {
         return KeyText;
      }
      set
      {
         KeyText = value;
      }
   }

   public string SettingValue
   {
      get
      {
         return ValueText;
      }
      set
      {
         ValueText = value;
      }
   }

   protected override bool Execute()
   {
      base.BackupFile(ConfigSource.File, false);
      ConfigSource.SetValue(SettingKey, SettingValue);
      return true;
   }

   protected override bool RollBack()
   {
      base.RestoreFile(ConfigSource.File);
      return true;
   }

   public override string GetTaskDescription(bool presentTense)
   {
      return String.Format(StringDecryptor.Decrypt(""), (presentTense? 
         StringDecryptor.Decrypt("\u001954<3=/(34="): StringDecryptor.Decrypt("\u001954<3=/(?")), SettingKey);
   }
}
