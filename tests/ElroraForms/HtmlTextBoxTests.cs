/*
 * Hosts HtmlTextBox on a shown form and waits for its page to load before checking Html, Text,
 * design mode and the style written into the built page. WaitForPage pumps messages until AllHtml
 * contains a body tag or ten seconds pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class HtmlTextBoxTests
	{
		/// <summary>
		/// Pumps messages until the box has loaded its built page (about:blank first, then the
		/// page with the seed content).
		/// </summary>
		private static void WaitForPage(HtmlTextBox box)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			// The body tag is matched in both cases, since the browser may report it either way.
			// The null guard covers AllHtml before any page exists. On timeout the loop just ends,
			// and the following assertions report the failure.
			while (DateTime.Now < end && ! (box.AllHtml ?? "").Contains("<BODY") && ! (box.AllHtml ?? "").Contains("<body"))
				Application.DoEvents();
		}

		[Fact]
		public void HtmlSetBeforeLoadingIsEditableInThePageAndTextDropsTheTags()
		{
			using (Form form = new Form())
			{
				HtmlTextBox box = new HtmlTextBox();
				box.Html = "<b>Hello</b> there";
				form.Controls.Add(box);
				form.Show();
				WaitForPage(box);

				// The comparison ignores case because the browser may rewrite tag case.
				Assert.Equal("<b>Hello</b> there", box.Html, true);
				Assert.Equal("Hello there", box.Text);
				// A designMode of "On" means the page is editable.
				Assert.Equal("On", box.Document.designMode, true);

				// A style change reloads the page with the edited text.
				box.Html = "edited";
				// The ReadOnly change comes after the new Html, so the edited text must survive
				// the page reload.
				box.ReadOnly = true;
				Assert.Equal("edited", box.Html);

				box.Html = null;
				// Null is read back as an empty string.
				Assert.Equal("", box.Html);
			}
		}

		[Fact]
		public void TheBuiltPageCarriesTheBoxsStyleAndAReadOnlyBoxIsNotEditable()
		{
			using (Form form = new Form())
			{
				HtmlTextBox box = new HtmlTextBox();
				box.ReadOnly = true;
				box.BorderStyle = BorderStyle.FixedSingle;
				box.ForeColor = Color.Red;
				form.Controls.Add(box);
				form.Show();
				WaitForPage(box);

				string page = box.AllHtml;
				// ForeColor appears in the page as a CSS hex color, and a FixedSingle border
				// appears as a 1px solid black border.
				Assert.Contains("color: #FF0000", page);
				Assert.Contains("border: solid 1px black", page);
				Assert.NotEqual("On", box.Document.designMode);
				Assert.Equal("", box.Html);
			}
		}
	}
}
