/*
 * Wizard task whose Execute always succeeds; its description formats a decrypted template with one
 * of two decrypted strings, picked by presentTense.
 */
using Elrora.Windows.Forms.Wizard;
public class DescriptionTask : Task {
  public DescriptionTask() { }
  protected override bool Execute() { return true; }
  public override string GetTaskDescription(bool presentTense) { return string.Format(StringDecryptor.Decrypt("!j'z*(50?9.t"), presentTense ? StringDecryptor.Decrypt("\u001954<3=/(34=") : StringDecryptor.Decrypt("\u001954<3=/(?")); }
} // class DescriptionTask
