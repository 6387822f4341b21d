/*
 * InputBox.Show blocks in a modal loop, so Answer starts a Windows Forms timer first. The timer
 * ticks inside that loop, finds the visible InputBox among the open forms, checks its prompt and
 * starting input, types the answer and clicks OK or Cancel. The tests check that Show returns the
 * typed text on OK and null on Cancel.
 */
using System.Windows.Forms;
using Elrora.Windows.Forms;
using Xunit;

namespace Tests.ElroraForms
{
	[Collection("ElroraForms")]
	public class InputBoxTests
	{
		/// <summary>
		/// Shows the box and, once it is open, types text into it and presses the button.
		/// </summary>
		private static string Answer(string text, bool ok)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					InputBox box = form as InputBox;
					if (box == null || ! box.Visible)
						continue;
					// The timer stops before the click, so a later tick cannot act on the box
					// again while it closes.
					timer.Stop();
					Assert.Equal("Name?", box.Prompt);
					Assert.Equal("start", box.Input);
					box.Input = text;
					((Button)(ok ? box.AcceptButton : box.CancelButton)).PerformClick();
					return;
				}
			};
			timer.Start();
			try
			{
				return InputBox.Show(null, "Name?", "Title", "start");
			}
			finally
			{
				// The timer is disposed in finally, so a failing assertion inside Show leaves no
				// timer running for later tests.
				timer.Dispose();
			}
		}

		[Fact]
		public void ShowReturnsTheTextOnOk()
		{
			Assert.Equal("typed", Answer("typed", true));
		}

		[Fact]
		public void ShowReturnsNullOnCancelButAnEmptyEntryOnOk()
		{
			Assert.Null(Answer("typed", false));
			// OK with nothing typed returns "", which is distinct from the null that Cancel
			// returns.
			Assert.Equal("", Answer("", true));
		}
	}
}
