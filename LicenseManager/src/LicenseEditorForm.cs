using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Elrora.Licensing;

/// <summary>
/// A licence document of the main window: the licences of one licence pack in a list.
/// The selected licence is edited in the main window's property grid.
/// </summary>
public class LicenseEditorForm : System.Windows.Forms.Form
{
	internal System.Windows.Forms.ListBox LicenseList;
	internal System.Windows.Forms.ContextMenu LicenseMenu;
	internal ExtendedLicensePack Pack = new ExtendedLicensePack();
	internal string FileName = null;
	internal bool IsDirty = false;
	internal EventHandler IsDirtyChangedHandlers;

	static LicenseEditorForm()
	{
		// --Type-valued properties shown in the property grid are edited with BrowserTypeEditor.
		TypeDescriptor.AddAttributes(typeof(Type), new EditorAttribute(typeof(BrowserTypeEditor), typeof(UITypeEditor)));
	}

	public LicenseEditorForm()
	{
		InitializeComponent();
	}

	internal void InitializeComponent()
	{
		this.LicenseList = new System.Windows.Forms.ListBox();
		this.LicenseMenu = new System.Windows.Forms.ContextMenu();
		this.SuspendLayout();
		this.LicenseMenu.MenuItems.Add("Save as &Template...", new System.EventHandler(this.OnSaveTemplateClick));
		this.LicenseList.ContextMenu = this.LicenseMenu;
		this.LicenseList.Dock = System.Windows.Forms.DockStyle.Fill;
		this.LicenseList.IntegralHeight = false;
		this.LicenseList.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
		this.ClientSize = new System.Drawing.Size(400, 300);
		this.Controls.Add(this.LicenseList);
		this.ResumeLayout(false);
	}

	internal MainForm2 MainWindow
	{
		get { return this.MdiParent as MainForm2; }
	}

	/// <summary>Adds a licence to the pack and selects it; false when there is none.</summary>
	public bool AddLicense(ExtendedLicense license)
	{
		if(license == null)
		{
			return false;
		}
		Pack.Add(license);
		LicenseList.SelectedIndex = LicenseList.Items.Add(license);
		SetIsDirty(true);
		return true;
	}

	/// <summary>Loads the licences of a licence file; false (after a message) when it can't be read.</summary>
	public bool OpenLicenseFile(string path)
	{
		try
		{
			Pack = ExtendedLicensePack.Load(path);
		}
		catch(Exception ex)
		{
			MessageBox.Show(this.MdiParent, String.Format(CultureInfo.InvariantCulture, "Unable to open {0}.\r\n\r\n{1}", path, ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		LicenseList.Items.Clear();
		foreach(ExtendedLicense license in Pack)
		{
			LicenseList.Items.Add(license);
		}
		if(LicenseList.Items.Count > 0)
		{
			LicenseList.SelectedIndex = 0;
		}
		FileName = path;
		this.Text = Path.GetFileName(path);
		SetIsDirty(false);
		return true;
	}

	/// <summary>
	/// Saves the pack to fileName, or to the document's file; asks for a name when there
	/// is none or saveAs is true. False when the user cancels or the file can't be written.
	/// </summary>
	public bool SaveLicensePack(string fileName, bool saveAs)
	{
		if(fileName == null)
		{
			fileName = FileName;
		}
		if(fileName == null || saveAs)
		{
			SaveFileDialog dialog = MainWindow.SaveFileDialog;
			dialog.FileName = fileName == null ? "" : fileName;
			if(dialog.ShowDialog(this.MdiParent) != DialogResult.OK)
			{
				return false;
			}
			fileName = dialog.FileName;
		}
		try
		{
			Pack.Save(fileName);
		}
		catch(Exception ex)
		{
			MessageBox.Show(this.MdiParent, String.Format(CultureInfo.InvariantCulture, "Unable to save {0}.\r\n\r\n{1}", fileName, ex.Message), StringDecryptor.Decrypt("\u001F((5("), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		FileName = fileName;
		this.Text = Path.GetFileName(fileName);
		SetIsDirty(false);
		return true;
	}

	public ExtendedLicensePack GetLicensePack()
	{
		return Pack;
	}

	public ExtendedLicense GetSelectedLicense()
	{
		return LicenseList.SelectedItem as ExtendedLicense;
	}

	public void SetSelectedLicense(ExtendedLicense license)
	{
		LicenseList.SelectedItem = license;
	}

	/// <summary>Removes the selected licence from the pack.</summary>
	public void RemoveSelected()
	{
		ExtendedLicense license = GetSelectedLicense();
		if(license == null)
		{
			return;
		}
		int index = LicenseList.SelectedIndex;
		Pack.Remove(license);
		LicenseList.Items.RemoveAt(index);
		if(LicenseList.Items.Count > 0)
		{
			LicenseList.SelectedIndex = Math.Min(index, LicenseList.Items.Count - 1);
		}
		SetIsDirty(true);
		SyncSelectionToState();
	}

	/// <summary>Saves the selected licence as a template (LicenseExportForm).</summary>
	public void SaveSelectedAsTemplate()
	{
		ExtendedLicense license = GetSelectedLicense();
		if(license == null)
		{
			return;
		}
		using(LicenseExportForm form = new LicenseExportForm(license))
		{
			form.ShowDialog(this.MdiParent);
		}
	}

	/// <summary>Activates the selected licence on the licence server (ActivationForm).</summary>
	public void UnlockLicense(string serialNumber)
	{
		using(ActivationForm form = new ActivationForm(GetSelectedLicense(), serialNumber))
		{
			if(form.ShowDialog(this.MdiParent) == DialogResult.OK)
			{
				SetIsDirty(true);
			}
		}
		SyncSelectionToState();
	}

	public bool GetIsDirty()
	{
		return IsDirty;
	}

	/// <summary>Marks the document modified or saved; the title shows a '*' while it is modified.</summary>
	public void SetIsDirty(bool isDirty)
	{
		if(IsDirty == isDirty)
		{
			return;
		}
		IsDirty = isDirty;
		string title = this.Text.EndsWith(" *") ? this.Text.Substring(0, this.Text.Length - 2) : this.Text;
		this.Text = isDirty ? title + " *" : title;
		if(IsDirtyChangedHandlers != null)
		{
			IsDirtyChangedHandlers(this, EventArgs.Empty);
		}
	}

	public void AddIsDirtyChanged(EventHandler handler)
	{
		IsDirtyChangedHandlers += handler;
	}

	/// <summary>Puts the selected licence into the main window's property grid.</summary>
	public void SyncSelectionToState()
	{
		if(MainWindow != null)
		{
			MainWindow.SelectObjects(GetSelectedLicense());
		}
	}

	public void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
	{
		SetIsDirty(true);
		if(LicenseList.SelectedIndex >= 0)
		{
			// --Refresh the list text of the edited licence.
			LicenseList.Items[LicenseList.SelectedIndex] = LicenseList.SelectedItem;
		}
	}

	internal void OnSelectionChanged(object sender, EventArgs e)
	{
		SyncSelectionToState();
	}

	internal void OnSaveTemplateClick(object sender, EventArgs e)
	{
		SaveSelectedAsTemplate();
	}
}
