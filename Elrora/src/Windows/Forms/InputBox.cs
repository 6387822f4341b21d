/*
 * Modal prompt dialog: a label across the top, a single-line text box and an OK/Cancel panel
 * docked along the bottom, with Enter and Escape mapped to the two buttons.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elrora.Windows.Forms
{
	public class InputBox : Form
	{
		private System.Windows.Forms.TextBox _input;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Label _prompt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InputBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._input = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._cancel = new System.Windows.Forms.Button();
			this._ok = new System.Windows.Forms.Button();
			this._prompt = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _input
			// 
			this._input.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._input.Location = new System.Drawing.Point(8, 76);
			this._input.Name = "_input";
			this._input.Size = new System.Drawing.Size(488, 20);
			this._input.TabIndex = 2;
			this._input.Text = "";
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this._cancel,
																				 this._ok});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(8, 96);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(488, 40);
			this.panel1.TabIndex = 3;
			// 
			// _cancel
			// 
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(408, 8);
			this._cancel.Name = "_cancel";
			this._cancel.TabIndex = 1;
			this._cancel.Text = "&Cancel";
			// 
			// _ok
			// 
			this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(328, 8);
			this._ok.Name = "_ok";
			this._ok.TabIndex = 0;
			this._ok.Text = "O&K";
			// 
			// _prompt
			// 
			this._prompt.Dock = System.Windows.Forms.DockStyle.Top;
			this._prompt.Location = new System.Drawing.Point(8, 8);
			this._prompt.Name = "_prompt";
			this._prompt.Size = new System.Drawing.Size(488, 64);
			this._prompt.TabIndex = 4;
			// 
			// InputBox
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(504, 144);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._prompt,
																		  this._input,
																		  this.panel1});
			this.DockPadding.All = 8;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string Prompt
		{
			get
			{
				return this._prompt.Text;
			}
			set
			{
				this._prompt.Text = value;
			}
		}

		public string Input
		{
			get
			{
				return this._input.Text;
			}
			set
			{
				this._input.Text = value;
			}
		}

		/// <summary>
		/// Returns the entered text on OK, and null on Cancel or close; an empty box gives an empty
		/// string, not null. Dispose is needed because a form shown with ShowDialog is not disposed
		/// when it closes.
		/// </summary>
		public static string Show(IWin32Window parent, string prompt, string title, string initialValue)
		{
			InputBox inputBox = new InputBox();

			inputBox.Prompt = prompt;
			// On a Form, Text is the title bar caption.
			inputBox.Text = title;
			inputBox.Input = initialValue;

			string result = null;

			if (inputBox.ShowDialog(parent) == DialogResult.OK)
			{
				result = inputBox.Input;
			}
			inputBox.Dispose();

			return result;
		}
	}
}
