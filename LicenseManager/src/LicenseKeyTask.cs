/*
 * Wizard step that prepares a signing key for the assembly named in the wizard's shared data and
 * wires it into the project file. Execute either loads the existing key file or, when a shared
 * flag is set, moves the old file aside and saves a new one. It then exports a copy beside the
 * project and adds a file entry and a reference to the licensing assembly in the project XML
 * before saving it. Each file is backed up before it is touched, and RollBack restores those same
 * four paths, recomputed from the same shared data.
 */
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
      // This object is either filled by Load from the existing file or saved as the new key.
      LicenseSigningKey licenseSigningKey = new LicenseSigningKey();
      string assemblyName = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] as string;
      string projectFile = base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string;
      string directoryName = Path.GetDirectoryName(projectFile);
      string keyFile = System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
         String.Concat(assemblyName, StringDecryptor.Decrypt("t6)1")));
      // The backup comes before any branch, so RollBack can restore the file whether it is loaded,
      // replaced or newly created.
      base.BackupFile(keyFile, false);
      if(System.IO.File.Exists(keyFile))
      {

         // The flag is unboxed directly, so whenever the key file exists SharedData must hold it
         // as a bool; a missing entry throws.
         if(!(bool)base.WizardData.SharedData[StringDecryptor.Decrypt("\u0015,?(-(3.?\u0011?#)")])
         {

            licenseSigningKey.Load(keyFile);

         }

         else
         {
            base.BackupFile(System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
                  String.Concat(assemblyName, StringDecryptor.Decrypt("t8;1"))), true);

            // File.Move throws if the destination already exists. After this step the old key sits
            // under the alternate name and the new key takes its original path.
            System.IO.File.Move(keyFile, 
               System.IO.Path.Combine(ExtendedLicense.KeyFolder, String.Concat(assemblyName, 
               StringDecryptor.Decrypt("t8;1"))));

            licenseSigningKey.Save(keyFile);

         }

      }

      else

      {

         licenseSigningKey.Save(keyFile);

      }

      base.BackupFile(System.IO.Path.Combine(directoryName, 
         assemblyName + StringDecryptor.Decrypt("t*6)1")), false);

      licenseSigningKey.Export(System.IO.Path.Combine(directoryName, 
         assemblyName + StringDecryptor.Decrypt("t*6)1")));

      // The project file is backed up before the XML edits because the document is saved over it
      // at the end.
      base.BackupFile(projectFile, false);

      XmlNode projectNode = base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u00145>?")] as XmlNode;

      XmlNode settingsNode = projectNode.SelectSingleNode(
         StringDecryptor.Decrypt("\u0018/36>u\t?..34=)"));

      XmlDocument ownerDocument = projectNode.OwnerDocument;

      // Returning false here leaves the key files already written; RollBack restores those paths
      // from their backups.
      if(settingsNode == null)

         return false;

      XmlNode filesNode = projectNode.SelectSingleNode(StringDecryptor.Decrypt("\u001C36?)u\u0013496/>?"));

      XmlNode exportedKeyNode = null;

      // There is no break, so if several elements match, the last one is kept. A new element is
      // appended only when none matches, which keeps repeated runs from adding duplicates.
      foreach(XmlElement fileNode in filesNode.SelectNodes(StringDecryptor.Decrypt("\u001C36?")))

         if(fileNode.GetAttribute(StringDecryptor.Decrypt("\u0008?6\n;.2")) == String.Format(StringDecryptor.Decrypt("!j't*6)1"), assemblyName))

            exportedKeyNode = fileNode;

      if(exportedKeyNode == null)

      {

         exportedKeyNode = ownerDocument.CreateElement(StringDecryptor.Decrypt("\u001C36?"));

         XmlAttribute xmlAttribute = ownerDocument.CreateAttribute(
            StringDecryptor.Decrypt("\u0018/36>\u001B9.354"));

         xmlAttribute.Value = StringDecryptor.Decrypt("\u001F78?>>?>\u0008?)5/(9?");

         exportedKeyNode.Attributes.Append(xmlAttribute);

         xmlAttribute = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u0008?6\n;.2"));

         xmlAttribute.Value = String.Format(StringDecryptor.Decrypt("!j't*6)1"), assemblyName);

         exportedKeyNode.Attributes.Append(xmlAttribute);

         filesNode.AppendChild(exportedKeyNode);

      }

      XmlNode referencesNode = projectNode.SelectSingleNode(StringDecryptor.Decrypt("\u0018/36>u\u0008?<?(?49?)"));

      XmlNode licensingReferenceNode = null;

      // References are matched on the local file path of the loaded licensing assembly, which is
      // obtained by converting its CodeBase URI to a path.
      foreach(XmlElement referenceNode in referencesNode.SelectNodes(StringDecryptor.Decrypt("\u0008?<?(?49?")))

         if(referenceNode.GetAttribute(StringDecryptor.Decrypt("\u001234.\n;.2")) == new Uri(typeof(ExtendedLicense).Assembly.CodeBase).LocalPath)

            licensingReferenceNode = referenceNode;

      if(licensingReferenceNode == null)

      {

         licensingReferenceNode = ownerDocument.CreateElement(StringDecryptor.Decrypt("\u0008?<?(?49?"));

         XmlAttribute xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u001B))?786#\u0014;7?"));

         xmlAttribute2.Value = StringDecryptor.Decrypt("");

         licensingReferenceNode.Attributes.Append(xmlAttribute2);

         xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u0014;7?"));

         xmlAttribute2.Value = StringDecryptor.Decrypt("");

         licensingReferenceNode.Attributes.Append(xmlAttribute2);

         xmlAttribute2 = ownerDocument.CreateAttribute(StringDecryptor.Decrypt("\u001234.\n;.2"));

         xmlAttribute2.Value = 
            new Uri(typeof(ExtendedLicense).Assembly.CodeBase).LocalPath;

         licensingReferenceNode.Attributes.Append(xmlAttribute2);

         referencesNode.AppendChild(licensingReferenceNode);

      }

      // The document is saved to the project path read again from SharedData, which is the same
      // file backed up above.
      ownerDocument.Save(base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string);

      return true;

   }



   /// <summary>

   /// Rolls back any actions that were performed during <see cref="Execute"/>.

   /// </summary>

   /// <returns>A boolean value indiciating success (true) or failure (false).</returns>

   protected override bool RollBack()

   {

      // Paths are recomputed rather than stored, so the shared data and ExtendedLicense.KeyFolder
      // must not change between Execute and RollBack.
      string assemblyName = base.WizardData.SharedData[StringDecryptor.Decrypt("\u001B))?786#\u0014;7?")] as string;

      string projectFile = 
         base.WizardData.SharedData[StringDecryptor.Decrypt("\n(50?9.\u001C36?")] as string;

      string directoryName = 
         Path.GetDirectoryName(projectFile);

      string keyFile = System.IO.Path.Combine(ExtendedLicense.KeyFolder, 
         assemblyName + StringDecryptor.Decrypt("t6)1"));

      base.RestoreFile(keyFile);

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
