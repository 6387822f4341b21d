/*
 * Lays out one window of Elrora controls at fixed pixel positions and fills the list through
 * AddRow. The list's last column draws progress bars, and AddRow passes 0 and 100 as the bounds of
 * that cell. The _answer label is the only shared state: the constructor places it, and Ask_Click
 * rewrites it after each InputBox call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Windows.Forms;

namespace ElroraForms
{
	/// <summary>
	/// Shows the library's controls on one form. Click a list header to sort, a row to select it,
	/// and the button to ask for a name with InputBox.
	/// </summary>
	public class ExampleForm : Form
	{
		private Label _answer = new Label();

		public ExampleForm()
		{
			this.Text = "Elrora controls";
			this.ClientSize = new Size(520, 420);

			AdvancedListView list = new AdvancedListView();
			list.Bounds = new Rectangle(10, 10, 500, 140);
			list.Columns.Add("File", 200, HorizontalAlignment.Left);
			list.Columns.Add("Size (KB)", 100, HorizontalAlignment.Right);
			Column done = list.Columns.Add("Done", 150, HorizontalAlignment.Center);
			done.DisplayStyle = ItemDisplayStyle.ProgressBar;
			done.ItemFormat = "{0}%";
			AddRow(list, "license.lic", 4, 100);
			AddRow(list, "readme.txt", 12, 40);
			AddRow(list, "setup.exe", 1024, 75);
			// The total row's numbers come from the rows above. Its size is 4 + 12 + 1024 = 1040,
			// and its done value is the mean (100 + 40 + 75) / 3 = 71.67, rounded to 72.
			AdvancedListViewItem total = AddRow(list, "(all files)", 1040, 72);
			total.SortPosition = SortPosition.Bottom;
			total.Font = new Font(list.Font, FontStyle.Bold);
			// Column 0 (File) becomes the sort column, set after every row is in place.
			list.SortColumn = 0;

			Line line = new Line();
			line.Bounds = new Rectangle(10, 160, 500, 2);

			HtmlTextBox html = new HtmlTextBox();
			html.Bounds = new Rectangle(10, 172, 500, 110);
			html.Html = "<b>HtmlTextBox</b>: edit <i>this</i> text.";

			LabeledTextBox name = new LabeledTextBox();
			name.Bounds = new Rectangle(10, 292, 240, 20);
			name.Label = "Your name";

			LabeledComboBox colour = new LabeledComboBox();
			colour.Bounds = new Rectangle(270, 292, 240, 21);
			colour.Label = "Favourite colour";
			colour.Items.AddRange(new object[] { "Red", "Green", "Blue" });

			Button ask = new Button();
			ask.Bounds = new Rectangle(10, 330, 120, 26);
			ask.Text = "Ask...";
			ask.Click += new EventHandler(Ask_Click);

			_answer.Bounds = new Rectangle(140, 335, 370, 20);
			_answer.Text = "(nothing asked yet)";

			this.Controls.AddRange(new Control[] { list, line, html, name, colour, ask, _answer });
		}

		/// <summary>
		/// Returns the item so the caller can restyle it, as the constructor does for the total
		/// row.
		/// </summary>
		private static AdvancedListViewItem AddRow(AdvancedListView list, string file, int size, int done)
		{
			AdvancedListViewItem item = new AdvancedListViewItem(new AdvancedSubItem[]
				{
					new AdvancedSubItem(file),
					new AdvancedSubItem(size),
					new AdvancedSubItem(done, 0, 100)
				});
			list.Items.Add(item);
			return item;
		}

		private void Ask_Click(object sender, EventArgs e)
		{
			string answer = InputBox.Show(this, "What is your name?", "InputBox", "");
			// A null result marks a cancel, which is kept apart from an empty answer that shows as
			// "".
			_answer.Text = (answer == null ? "InputBox.Show returned null (cancelled)" : "InputBox.Show returned \"" + answer + "\"");
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
