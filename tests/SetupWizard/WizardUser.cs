using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.SetupWizard
{
	/// <summary>
	/// Shows a wizard (modeless, as the test's own step) and plays the user on it: clicks its
	/// buttons and answers the message boxes its steps open, keeping their texts.
	/// </summary>
	internal sealed class WizardUser : IDisposable
	{
		private readonly Form wizard;
		private readonly Timer timer = new Timer();

		/// <summary>Texts of the message boxes answered, in order.</summary>
		public readonly List<string> Messages = new List<string>();

		public WizardUser(Form wizard)
		{
			this.wizard = wizard;
			timer.Interval = 50;
			timer.Tick += OnTick;
			timer.Start();
			wizard.Show();
			Application.DoEvents();
		}

		public Control Find(string name)
		{
			return wizard.Controls.Find(name, true)[0];
		}

		public void Click(string button)
		{
			((Button)Find(button)).PerformClick();
			Application.DoEvents();
		}

		public void Dispose()
		{
			timer.Dispose();
			wizard.Dispose();
		}

		private void OnTick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null && form.Visible && form.DialogResult == DialogResult.None)
				{
					Messages.Add((string)text.GetValue(form));
					form.DialogResult = DialogResult.OK;
					return;
				}
			}
		}
	}
}
