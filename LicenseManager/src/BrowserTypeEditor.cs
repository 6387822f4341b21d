/*
 * Property-grid editor that opens a modal AboutForm for the edited object. It passes either the
 * Type held in the value or the instance's own type, and always returns the value unchanged.
 */
using System;
using System.Resources;
using System.IO.Compression;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
public class BrowserTypeEditor : UITypeEditor {
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.Modal; }
	public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value) {
		// Without a context or an instance, no form is shown.
		if (context != null && context.Instance != null) {
			if (value is Type) {
				using (AboutForm form = new AboutForm((Type)value, context.Instance)) form.ShowDialog();
			}
			else {
				using (AboutForm form = new AboutForm(context.Instance.GetType(), context.Instance)) form.ShowDialog();
			}
		}
		return value;
	}
} // class BrowserTypeEditor
