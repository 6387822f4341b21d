/*
 * Runs HtmlTextBox against a live browser on a shown form. One test checks that Html drops a
 * single wrapping paragraph but keeps several, that the page still holds the paragraph, and that a
 * lone non-breaking space reads as empty. The other checks that a key press reaching the page view
 * raises HtmlChanged.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.InternetExplorer
{
	public class HtmlTextBoxTests
	{
		[Fact]
		public void HtmlRoundTripStripsTheWrappingParagraphAndReadsTheSeedAsEmpty()
		{
			using (Form form = new Form())
			{
				HtmlTextBox box = new HtmlTextBox();
				box.Dock = DockStyle.Fill;
				box.Html = "<P>Hi</P>";
				form.Controls.Add(box);
				form.Show();

				// The assertions follow Show directly, with no message pump, so the page is
				// expected to be loaded by then.
				Assert.Equal("Hi", box.Html);
				Assert.Contains("<P>Hi</P></body>", box.AllHtml);

				box.Html = "<P>a</P><P>b</P>";
				Assert.Equal("<P>a</P><P>b</P>", box.Html);

				// A lone &nbsp; counts as an empty box.
				box.Html = "&nbsp;";
				Assert.Equal("", box.Html);
			}
		}

		[Fact]
		public void KeyPressInTheDocumentRaisesHtmlChanged()
		{
			using (Form form = new Form())
			{
				HtmlTextBox box = new HtmlTextBox();
				form.Controls.Add(box);
				form.Show();
				int changes = 0;
				box.HtmlChanged += delegate { changes++; };

				// The browser's page view is the control inside the hosted browser.
				Control view = box.Controls[0].Controls[0];
				// OnKeyPress is protected on Control, so reflection calls it on the view directly
				// instead of sending real keyboard input.
				MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
				onKeyPress.Invoke(view, new object[] { new KeyPressEventArgs('x') });

				// Exactly one change per key press.
				Assert.Equal(1, changes);
			}
		}
	}
}
