/*
 * Static facade over the application's stored settings. Each property reads its value once through
 * ConfigSettings under an encrypted key name, keeps it in a matching static cache field, and
 * returns that cache on later calls. Setters write through: they update the cache and then the
 * shared DefaultConfig store, and several remove the key instead of storing an empty value. The
 * assembly and recent-item lists are edited by copying them into a StringCollection, changing it,
 * and assigning the rebuilt array back through the property so the change is persisted.
 */
using System;
using System.Collections.Specialized;
using Elrora.Licensing.Configuration;

using System.Xml;
using Elrora.Licensing;
using System.Globalization;
/// <summary>
/// Holds only static members; the protected constructor blocks direct creation but still allows a
/// derived type.
/// </summary>
public class AppPaths
{
   protected AppPaths()
   {
   }

   public static ConfigReadWriter Config
   {
      get
      {
         return DefaultConfig;
      }
   }

   /// <summary>
   /// These two folders are not cached or persisted here; reads and writes pass straight to the
   /// static members on ExtendedLicense.
   /// </summary>
   public static string KeyFolder
   {
      get
      {
         return ExtendedLicense.KeyFolder;
      }
      set
      {
         ExtendedLicense.KeyFolder = value;
      }
   }

   public static string TemplateFolder
   {
      get
      {
         return ExtendedLicense.TemplateFolder;
      }
      set
      {
         ExtendedLicense.TemplateFolder = value;
      }
   }

   public static string DataFolder
   {
      get
      {
         // Null means not yet loaded. Once a value is cached, including the fallback path, it is
         // returned for the rest of the process without reading config again.
         if(CachedDataFolder != null)
            return CachedDataFolder;
         CachedDataFolder = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\t;,?\u000E5\u001C56>?("), 
            null, StringDecryptor.Decrypt(""));
         if(CachedDataFolder != null)
            return CachedDataFolder;
         // When no setting exists, this defaults to a subfolder of the user's Personal folder and
         // caches that result as well.
         return CachedDataFolder = 
            System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), 
            StringDecryptor.Decrypt("\u001639?4)?)"));
      }
      set
      {
         // The cache takes the raw value. Assigning null makes the next get re-read config, but
         // assigning an empty string makes get return that empty string, because only null
         // triggers a reload.
         CachedDataFolder = value;
         if(value == null || value.Length == 0)
         {
            // Empty input deletes the key rather than storing an empty string.
            Config.RemoveValue(StringDecryptor.Decrypt("\t;,?\u000E5\u001C56>?("));
            return;
         }
         Config.SetValue(StringDecryptor.Decrypt("\t;,?\u000E5\u001C56>?("), value);
      }
   }

   public static bool AllowOffline
   {
      get
      {
         // The boxed bool stays null until the first read, so null is the not-loaded marker, and a
         // missing setting defaults to true. AllowTrial and ShowReminders follow the same pattern.
         if(CachedAllowOffline == null)
            CachedAllowOffline = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u00192?91\u0014?-\u000C?()354"), true, StringDecryptor.Decrypt(""));
         return (bool)CachedAllowOffline;
      }
      set
      {
         CachedAllowOffline = value;
         // XmlConvert writes "true" or "false" whatever the current culture.
         Config.SetValue(StringDecryptor.Decrypt("\u00192?91\u0014?-\u000C?()354"), XmlConvert.ToString(value));
      }
   }

   public static bool AllowTrial
   {
      get
      {
         if(CachedAllowTrial == null)
            CachedAllowTrial = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\t25-\t*6;)2\t9(??4"), true, StringDecryptor.Decrypt(""));
         return (bool)CachedAllowTrial;
      }
      set
      {
         CachedAllowTrial = value;
         Config.SetValue(StringDecryptor.Decrypt("\t25-\t*6;)2\t9(??4"), XmlConvert.ToString(value));
      }
   }

   public static bool ShowReminders
   {
      get
      {
         if(CachedShowReminders == null)
            CachedShowReminders = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u001B/.5\u0008?=3).?("), true, 
               StringDecryptor.Decrypt(""));
         return (bool)CachedShowReminders;
      }
      set
      {
         CachedShowReminders = value;
         Config.SetValue(StringDecryptor.Decrypt("\u001B/.5\u0008?=3).?("), XmlConvert.ToString(value));
      }
   }

   public static bool LogActivity
   {
      get
      {
         // Uses an int tri-state instead of a boxed bool: -1 means not loaded, 1 true and 0 false.
         // A missing setting defaults to true, so the first read yields 1. AutoUpdate works the
         // same way.
         if(CachedLogActivity == -1)
            CachedLogActivity = 
               ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u001C3().\u0008/4"), true, StringDecryptor.Decrypt(""))? 
                  1: 0;
         return CachedLogActivity == 1;
      }
      set
      {
         CachedLogActivity = value? 1: 0;
         Config.SetValue(StringDecryptor.Decrypt("\u001C3().\u0008/4"), XmlConvert.ToString(value));
      }
   }

   public static bool AutoUpdate
   {
      get
      {
         if(CachedAutoUpdate == -1)
            CachedAutoUpdate = 
               ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u0011??*\u001659;6\u0018;91/*"), 
                  true, StringDecryptor.Decrypt(""))? 1: 0;
         return CachedAutoUpdate == 1;
      }
      set
      {
         CachedAutoUpdate = value? 1: 0;
         Config.SetValue(StringDecryptor.Decrypt("\u0011??*\u001659;6\u0018;91/*"), 
            XmlConvert.ToString(value));
      }
   }

   public static string ReportFolder
   {
      get
      {
         if(CachedReportFolder == null)
         {
            CachedReportFolder = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u0018;91/*\u001C56>?("), 
               StringDecryptor.Decrypt(""), StringDecryptor.Decrypt(""));
            // A missing setting and an empty one both fall back to a path under the Personal
            // folder, and the result is cached either way.
            if(CachedReportFolder == null || 
               CachedReportFolder.Length == 0)
               CachedReportFolder = System.IO.Path.Combine(
                  System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                  , StringDecryptor.Decrypt(""));
         }
         return CachedReportFolder;
      }
      set
      {
         // As with DataFolder, an empty string is cached as is, and get keeps returning it because
         // only a null cache is reloaded.
         CachedReportFolder = value;
         if(value == null || 
            value.Length == 0)
         {
            Config.RemoveValue(StringDecryptor.Decrypt("\u0018;91/*\u001C56>?("));
            return;
         }
         Config.SetValue(StringDecryptor.Decrypt("\u0018;91/*\u001C56>?("), value);
      }
   }

   public static string ServerAddress
   {
      get
      {
         if(CachedServerAddress == null)
            CachedServerAddress = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u000E5568;(\t?..34=)"), StringDecryptor.Decrypt(""), StringDecryptor.Decrypt(""));
         return CachedServerAddress;
      }
      set
      {
         // ServerAddress and ServerName have no removal branch, so null or empty values are passed
         // to SetValue unchanged.
         CachedServerAddress = value;
         Config.SetValue(StringDecryptor.Decrypt("\u000E5568;(\t?..34=)"), CachedServerAddress);
      }
   }

   public static string ServerName
   {
      get
      {
         if(CachedServerName == null)
            CachedServerName = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u001E591\t?..34=)"), StringDecryptor.Decrypt(""), StringDecryptor.Decrypt(""));
         return CachedServerName;
      }
      set
      {
         CachedServerName = value;
         Config.SetValue(StringDecryptor.Decrypt("\u001E591\t?..34=)"), CachedServerName);
      }
   }

   public static string SigningProfile
   {
      get
      {
         if(CachedSigningProfile == null)
            CachedSigningProfile = ConfigSettings.GetSetting(StringDecryptor.Decrypt("\u001957*54?4.\u0017(/"), StringDecryptor.Decrypt(""), 
               StringDecryptor.Decrypt(""));
         return CachedSigningProfile;
      }
      set
      {
         CachedSigningProfile = value;
         if(value == null || value.Length == 0)
         {
            Config.RemoveValue(StringDecryptor.Decrypt("\u001957*54?4.\u0017(/"));
            return;
         }
         Config.SetValue(StringDecryptor.Decrypt("\u001957*54?4.\u0017(/"), value);
      }
   }

   public static string[] AssemblyList
   {
      get
      {
         // Config is read only while the cache is null. A null result is replaced by an empty
         // array, so callers of the getter never receive null.
         if(CachedAssemblies == null)
            CachedAssemblies = ConfigSettings.GetSettings(StringDecryptor.Decrypt("\u0016373.\n(5,3>?("), StringDecryptor.Decrypt(""));
         if(CachedAssemblies == null)
            CachedAssemblies = new string[0];
         return CachedAssemblies;
      }
      set
      {
         CachedAssemblies = value;
         if(value == null || 
            value.Length == 0)
         {
            Config.RemoveValue(StringDecryptor.Decrypt("\u0016373.\n(5,3>?("));
            return;
         }
         // Multi-value settings are written with SetValues; a null or empty array removes the key
         // instead.
         Config.SetValues(StringDecryptor.Decrypt("\u0016373.\n(5,3>?("), value);
      }
   }

   /// <summary>
   /// StringCollection.Remove deletes only the first exact match. If the item is absent, the list
   /// is still written back unchanged. Assigning through AssemblyList persists the result and
   /// removes the key once the list is empty.
   /// </summary>
   public static void RemoveAssembly(string assembly)
   {
      StringCollection stringCollection = new StringCollection();
      stringCollection.AddRange(AssemblyList);
      stringCollection.Remove(assembly);
      CachedAssemblies = new string[stringCollection.Count];
      stringCollection.CopyTo(CachedAssemblies, 0);
      AssemblyList = CachedAssemblies;
   }

   public static void AddAssembly(string assembly)
   {
      StringCollection stringCollection = new StringCollection();
      stringCollection.AddRange(AssemblyList);
      // If the assembly is already listed, nothing is written to config.
      if(!stringCollection.Contains(assembly))
      {
         stringCollection.Add(assembly);
         CachedAssemblies = new string[stringCollection.Count];
         stringCollection.CopyTo(CachedAssemblies, 0);
         AssemblyList = CachedAssemblies;
      }
   }

   public static string[] RecentItems
   {
      get
      {
         if(CachedRecentItems == null)
            CachedRecentItems = ConfigSettings.GetSettings(StringDecryptor.Decrypt("\u0017(/"), StringDecryptor.Decrypt(""));
         if(CachedRecentItems == null)
            CachedRecentItems = new string[0];
         return CachedRecentItems;
      }
      set
      {
         CachedRecentItems = value;
         if(value == null || 
            value.Length == 0)
         {
            Config.RemoveValue(StringDecryptor.Decrypt("\u0017(/"));
            return;
         }
         Config.SetValues(StringDecryptor.Decrypt("\u0017(/"), value);
      }
   }

   public static void RemoveRecent(string item)
   {
      StringCollection stringCollection = new StringCollection();
      stringCollection.AddRange(RecentItems);
      stringCollection.Remove(item);
      CachedRecentItems = new string[stringCollection.Count];
      stringCollection.CopyTo(CachedRecentItems, 0);
      RecentItems = CachedRecentItems;
   }

   /// <summary>
   /// Keeps a most-recent-first list: an existing entry is moved to the front rather than
   /// duplicated. With ten items A..J, adding K gives K,A..I and drops J; adding C instead moves C
   /// to the front and keeps ten items.
   /// </summary>
   public static void AddRecent(string item)
   {
      StringCollection stringCollection = new StringCollection();
      stringCollection.AddRange(RecentItems);
      if(stringCollection.Contains(item))
         stringCollection.Remove(item);
      stringCollection.Insert(0, item);
      // Only one entry is dropped per call, so the cap of ten holds only if the stored list had at
      // most ten entries beforehand.
      if(stringCollection.Count > 10)
         stringCollection.RemoveAt(stringCollection.Count - 1);
      CachedRecentItems = new string[stringCollection.Count];
      stringCollection.CopyTo(CachedRecentItems, 0);
      RecentItems = CachedRecentItems;
   }

   /// <summary>
   /// These settings use plain key names and are read from ConfigSettings on every call with no
   /// cache. Each layout value has a getter and a setter overload, told apart by parameter count.
   /// </summary>
   public static bool ShowSplashScreen()
   {
      return ConfigSettings.GetSetting("ShowSplashScreen", true, StringDecryptor.Decrypt(""));
   }

   public static string ToolbarLayout()
   {
      return ConfigSettings.GetSetting("ToolbarLayout", null, StringDecryptor.Decrypt(""));
   }

   public static void ToolbarLayout(string layout)
   {
      Config.SetValue("ToolbarLayout", layout);
   }

   public static string DockLayout()
   {
      return ConfigSettings.GetSetting("DockLayout", null, StringDecryptor.Decrypt(""));
   }

   public static void DockLayout(string layout)
   {
      Config.SetValue("DockLayout", layout);
   }

   public static string SavedKeys()
   {
      return ConfigSettings.GetSetting("SavedKeys", null, StringDecryptor.Decrypt(""));
   }

   public static void SavedKeys(string keys)
   {
      Config.SetValue("SavedKeys", keys);
   }

   /// <summary>
   /// Both outputs start at -1, which the caller gets when nothing is stored. The in-memory
   /// UsageCounts entry is checked before config, and StringDictionary returns null for a missing
   /// key and ignores key case.
   /// </summary>
   public static void ReadUsageCounts(ExtendedLicense license, out int firstCount, out int secondCount)
   {
      firstCount = -1;
      secondCount = -1;
      // The key must be built exactly as in SaveUsageCounts, or saved counts will not be found.
      string key = StringDecryptor.Decrypt("") + license.GetShortAssemblyName() + 
         StringDecryptor.Decrypt("t") + license.AbsoluteSerialNumber;
      string text = UsageCounts[key];
      if(text == null || text.Length == 0)
      {
         text = ConfigSettings.GetSetting(StringDecryptor.Decrypt("") + license.GetShortAssemblyName() + 
            StringDecryptor.Decrypt("t") + license.AbsoluteSerialNumber, (string)null, StringDecryptor.Decrypt(""));
      }
      if(text == null || text.Length == 0)
      {
         return;
      }
      // "3,7" gives firstCount 3 and secondCount 7, while "5" gives 5 and leaves secondCount at
      // -1. Non-numeric parts make Convert.ToInt32 throw a FormatException.
      string[] array = text.Split(new char[] { ',' });
      firstCount = Convert.ToInt32(array[0]);
      if(array.Length > 1)
         secondCount = Convert.ToInt32(array[1]);
   }

   /// <summary>
   /// Stores the pair in both config and UsageCounts, so a later ReadUsageCounts in this process
   /// finds the in-memory copy first.
   /// </summary>
   public static void SaveUsageCounts(ExtendedLicense license, int firstCount, int secondCount)
   {
      string text = String.Concat(StringDecryptor.Decrypt(""), license.GetShortAssemblyName(), 
         StringDecryptor.Decrypt("t"), license.AbsoluteSerialNumber);
      // Formatting with the invariant culture keeps the digits free of culture-specific
      // characters.
      string text2 = String.Concat(
         firstCount.ToString(CultureInfo.InvariantCulture), 
         StringDecryptor.Decrypt("v"), secondCount
            .ToString(CultureInfo.InvariantCulture));
      Config.SetValue(text, text2);
      UsageCounts[text] = text2;
   }

   internal static readonly ConfigReadWriter DefaultConfig = 
      new ConfigReadWriter(StringDecryptor.Decrypt(""));

   /// <summary>
   /// For every cache field, null (or -1 for the int fields) means not yet read, and resetting a
   /// field to that value makes the next get reload from config.
   /// </summary>
   internal static string CachedDataFolder;

   internal static object CachedAllowTrial;

   internal static object CachedShowReminders;

   internal static object CachedAllowOffline;

   internal static string CachedSigningProfile;

   internal static string[] CachedAssemblies;

   internal static string[] CachedRecentItems;

   internal static int CachedLogActivity = -1;

   internal static int CachedAutoUpdate = -1;

   internal static string CachedReportFolder;

   internal static string CachedServerAddress;

   internal static string CachedServerName;

   /// <summary>
   /// Process-lifetime overlay of usage counts, keyed like the config entries; nothing in this
   /// class clears it.
   /// </summary>
   internal static StringDictionary UsageCounts = new StringDictionary();
}
