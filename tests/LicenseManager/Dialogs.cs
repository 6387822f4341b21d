using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.LicenseManager
{
	/// <summary>
	/// Plays the user for the modal windows a step opens (Mono's message boxes, file and
	/// folder dialogs, the program's own dialogs): each new modal window gets the next answer.
	/// A window with no answer left is cancelled and counted in Unexpected.
	/// </summary>
	internal sealed class Dialogs : IDisposable
	{
		private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

		private readonly Queue<Action<Form>> answers;
		private readonly HashSet<Form> answered = new HashSet<Form>();
		private readonly Timer timer = new Timer();

		/// <summary>Texts of the message boxes answered, in order.</summary>
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// The kinds of the windows that came with no answer left (not their titles: the
		/// program hides many of those, and a failing test must not print them).
		/// </summary>
		public readonly List<string> Unexpected = new List<string>();

		public Dialogs(params Action<Form>[] answers)
		{
			this.answers = new Queue<Action<Form>>(answers);
			timer.Interval = 50;
			timer.Tick += OnTick;
			timer.Start();
		}

		public int Left
		{
			get { return answers.Count; }
		}

		public void Dispose()
		{
			timer.Dispose();
		}

		/// <summary>Clicks the message box button that gives result.</summary>
		public static Action<Form> Message(DialogResult result)
		{
			return form =>
			{
				if (form.GetType().Name != "MessageBoxForm")
					throw new InvalidOperationException("Expected a message box, got " + form.GetType().Name);
				form.DialogResult = result;
			};
		}

		/// <summary>Types path into a file dialog and clicks Open/Save.</summary>
		public static Action<Form> File(string path)
		{
			return form =>
			{
				FileDialog dialog = Owner(form) as FileDialog;
				if (dialog == null)
					throw new InvalidOperationException("Expected a file dialog, got " + form.GetType().Name);
				// --Mono's file dialog refuses any name while the folder it starts in (the desktop
				// when it has no other) is missing, as it is on a fresh machine.
				Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(dialog)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", Hidden).GetValue(dialog)).PerformClick();
			};
		}

		/// <summary>Chooses folder in a folder dialog.</summary>
		public static Action<Form> Folder(string folder)
		{
			return form =>
			{
				FolderBrowserDialog dialog = Owner(form) as FolderBrowserDialog;
				if (dialog == null)
					throw new InvalidOperationException("Expected a folder dialog, got " + form.GetType().Name);
				dialog.SelectedPath = folder;
				form.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>Acts on one of the program's own dialogs.</summary>
		public static Action<Form> Window<T>(Action<T> act) where T : Form
		{
			return form =>
			{
				if (!(form is T))
					throw new InvalidOperationException("Expected " + typeof(T).Name + ", got " + form.GetType().Name);
				act((T)form);
			};
		}

		private static CommonDialog Owner(Form form)
		{
			FieldInfo owner = form.GetType().GetField("owner", Hidden);
			return owner == null ? null : owner.GetValue(form) as CommonDialog;
		}

		private void OnTick(object sender, EventArgs e)
		{
			// A dialog object may show the same window again (file dialogs do).
			answered.RemoveWhere(form => form.IsDisposed || !form.Visible);
			Form[] forms = new Form[Application.OpenForms.Count];
			for (int i = 0; i < forms.Length; i++)
				forms[i] = Application.OpenForms[i];
			foreach (Form form in forms)
			{
				if (!form.Visible || !form.Modal || answered.Contains(form))
					continue;
				answered.Add(form);
				FieldInfo text = form.GetType().GetField("msgbox_text", Hidden);
				if (text != null)
					Messages.Add((string)text.GetValue(form));
				if (answers.Count == 0)
				{
					Unexpected.Add(form.GetType().Name);
					form.DialogResult = DialogResult.Cancel;
					continue;
				}
				// --Answered from the message queue rather than inside the tick: an answer that opens
				// the next dialog runs a modal loop in which this timer must tick again.
				Action<Form> answer = answers.Dequeue();
				form.BeginInvoke((MethodInvoker)(() => Answer(form, answer)));
				return;
			}
		}

		private void Answer(Form form, Action<Form> answer)
		{
			try
			{
				answer(form);
			}
			catch (Exception ex)
			{
				Unexpected.Add(ex.Message);
				form.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
