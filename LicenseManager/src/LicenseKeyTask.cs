using System;
using System.IO;
using System.Xml;
using Elrora.Licensing;
using Elrora.Windows.Forms.Wizard;

public class LicenseKeyTask : Task
{

   public LicenseKeyTask()
   {
   }



   protected override bool Execute()
   {
      LicenseSigningKey licenseSigningKey = new LicenseSigningKey();
      string assemblyName = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] as string;
      string projectFile = base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string;
      string directoryName = Path.GetDirectoryName(projectFile);
      string text2 = System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
         String.Concat(assemblyName, StringDecryptor.Decrypt("t6)1")));
      base.BackupFile(text2, false);
      if(System.IO.File.Exists(text2))
      {

         if(!(bool)base.WizardData.SharedData[StringDecryptor.Decrypt("\u0015,?(-(3.?\u0011?#)")])
         {

            licenseSigningKey.Load(text2);

         }

         else
         {
            base.BackupFile(System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
                  String.Concat(assemblyName, StringDecryptor.Decrypt("t8;1"))), true);

            System.IO.File.Move(text2, 
               System.IO.Path.Combine(ExtendedLicense.KeyFolder, String.Concat(assemblyName, 
               StringDecryptor.Decrypt("t8;1"))));

            licenseSigningKey.Save(text2);

         }

      }

      else

      {

         licenseSigningKey.Save(text2);

      }

      base.BackupFile(System.IO.Path.Combine(directoryName, 
         assemblyName + StringDecryptor.Decrypt("t*6)1")), false);

      licenseSigningKey.Export(System.IO.Path.Combine(directoryName, 
         assemblyName + StringDecryptor.Decrypt("t*6)1")));

      base.BackupFile(projectFile, false);

      XmlNode xmlNode = base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u00145>?")] as XmlNode;

      XmlNode settingsNode = xmlNode.SelectSingleNode(
         StringDecryptor.Decrypt("\u0018/36>u\t?..34=)"));

      XmlDocument ownerDocument = xmlNode.OwnerDocument;

      if(settingsNode == null)

         return false;

      XmlNode filesNode = xmlNode.SelectSingleNode(StringDecryptor.Decrypt("\u001C36?)u\u0013496/>?"));

      XmlNode xmlNode2 = null;

      foreach(XmlElement fileNode in filesNode.SelectNodes(StringDecryptor.Decrypt("\u001C36?")))

         if(fileNode.GetAttribute(StringDecryptor.Decrypt("\u0008?6\n;.2")) == String.Format(StringDecryptor.Decrypt("!j't*6)1"), assemblyName))

            xmlNode2 = fileNode;

      if(xmlNode2 == null)

      {

         xmlNode2 = ownerDocument.CreateElement(StringDecryptor.Decrypt("\u001C36?"));

         XmlAttribute xmlAttribute = ownerDocument.CreateAttribute(
            StringDecryptor.Decrypt("\u0018/36>\u001B9.354"));

         xmlAttribute.Value = StringDecryptor.Decrypt("\u001F78?>>?>\u0008?)5/(9?");

         xmlNode2.Attributes.Append(xmlAttribute);

         xmlAttribute = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u0008?6\n;.2"));

         xmlAttribute.Value = String.Format(StringDecryptor.Decrypt("!j't*6)1"), assemblyName);

         xmlNode2.Attributes.Append(xmlAttribute);

         filesNode.AppendChild(xmlNode2);

      }

      XmlNode xmlNode3 = xmlNode.SelectSingleNode(StringDecryptor.Decrypt("\u0018/36>u\u0008?<?(?49?)"));

      XmlNode xmlNode4 = null;

      foreach(XmlElement referenceNode in xmlNode3.SelectNodes(StringDecryptor.Decrypt("\u0008?<?(?49?")))

         if(referenceNode.GetAttribute(StringDecryptor.Decrypt("\u001234.\n;.2")) == new Uri(typeof(ExtendedLicense).Assembly.CodeBase).LocalPath)

            xmlNode4 = referenceNode;

      if(xmlNode4 == null)

      {

         xmlNode4 = ownerDocument.CreateElement(StringDecryptor.Decrypt("\u0008?<?(?49?"));

         XmlAttribute xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u001B))?786#\u0014;7?"));

         xmlAttribute2.Value = StringDecryptor.Decrypt("");

         xmlNode4.Attributes.Append(xmlAttribute2);

         xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u0014;7?"));

         xmlAttribute2.Value = StringDecryptor.Decrypt("");

         xmlNode4.Attributes.Append(xmlAttribute2);

         xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u001234.\n;.2"));

         xmlAttribute2.Value = 
            new Uri(typeof(ExtendedLicense).Assembly.CodeBase).LocalPath;

         xmlNode4.Attributes.Append(xmlAttribute2);

         xmlNode3.AppendChild(xmlNode4);

      }

      ownerDocument.Save(base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string);

      return true;

   }



   /// <summary>

   /// Rolls back any actions that were performed during <see cref="Execute"/>.

   /// </summary>

   /// <returns>A boolean value indiciating success (true) or failure (false).</returns>

   protected override bool RollBack()

   {

      string assemblyName = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] as string;

      string projectFile = 
         base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string;

      string directoryName = 
         Path.GetDirectoryName(projectFile);

      string text = System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
         assemblyName + StringDecryptor.Decrypt("t6)1"));

      base.RestoreFile(text);

      base.RestoreFile(System.IO.Path.Combine(
         ExtendedLicense.KeyFolder, assemblyName + StringDecryptor.Decrypt("t8;1")));

      base.RestoreFile(System.IO.Path.Combine(directoryName, 
         assemblyName + StringDecryptor.Decrypt("t*6)1")));

      base.RestoreFile(projectFile);

      return true;

   }



   /// <summary>

   /// Gets a description of the task.

   /// </summary>

   /// <param name="presentTense">A value indicating whether the task is 

   /// currently being performed or already has been performed.</param>

   /// <returns>A string containing the task name.</returns>

   public override string GetTaskDescription(bool presentTense)

   {

      return String.Format(StringDecryptor.Decrypt("!j'z*/8639z1?#t"), (presentTense? 
         StringDecryptor.Decrypt("\u0019(?;.34="): StringDecryptor.Decrypt("\u0019(?;.?")));

   }

}
