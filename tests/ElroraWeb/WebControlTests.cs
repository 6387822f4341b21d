/*
 * TestPage runs the full ASP.NET page lifecycle in process, with no server. Its controls are built
 * by a delegate under a PlaceHolder, rendered output is captured in a StringWriter, a post back is
 * imitated with PostData, and page state is handed from one request to the next through State. The
 * tests render controls or feed them post data, then check the HTML, the properties, events and
 * registered scripts. RequestDate chains requests by carrying State between pages, so each post
 * back loads the state saved by the request before it. WebUtility's lookup and color helpers are
 * tested directly.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Elrora.Web;
using Elrora.Web.UI.WebControls;
using Xunit;

namespace Tests.ElroraWeb
{
	/// <summary>
	/// A page whose controls are built in code under a place holder (an HtmlForm needs a hosted
	/// request under Mono); PostData stands for the posted form (null on the first request).
	/// </summary>
	public class TestPage : Page
	{
		/// <summary>
		/// Build delegates add controls here. Its ID is set in FrameworkInitialize, so client names
		/// and DesignComment's placeholder see "Form1".
		/// </summary>
		public PlaceHolder Form1 = new PlaceHolder();
		public NameValueCollection PostData;
		private readonly Action<TestPage> _build;

		public TestPage( Action<TestPage> build )
		{
			_build = build;
		}

		protected override void FrameworkInitialize()
		{
			// The base runs first, then the holder is added, state saving is registered and the
			// delegate builds the controls. This way they exist before post data and state are
			// processed.
			base.FrameworkInitialize();
			Form1.ID = "Form1";
			Controls.Add( Form1 );
			// --What an HtmlForm would do: the page then saves its state.
			RegisterViewStateHandler();
			_build( this );
		}

		/// <summary>
		/// Left empty so controls that demand a server form render under the PlaceHolder instead of
		/// throwing.
		/// </summary>
		public override void VerifyRenderingInServerForm( Control control )
		{
		}

		protected override NameValueCollection DeterminePostBackMode()
		{
			// --Mono's own DeterminePostBackMode is what lets a post back load the page state.
			typeof( Page ).GetField( "allow_load", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( this, PostData != null );
			// Null marks a first request; otherwise the collection is the posted form.
			return PostData;
		}

		protected override object LoadPageStateFromPersistenceMedium()
		{
			// Hands back whatever the caller put in State before Run, typically the state saved by
			// the previous request.
			return State;
		}

		/// <summary>The page state: saved by this request, loaded by a post back made with it.</summary>
		public object State;

		protected override void SavePageStateToPersistenceMedium( object state )
		{
			// Keeping the state lets the caller pass it to the next page; the base is still
			// called.
			State = state;
			base.SavePageStateToPersistenceMedium( state );
		}

		public string Run()
		{
			StringWriter output = new StringWriter();
			HttpContext context = new HttpContext(
				new HttpRequest( "page.aspx", "http://localhost/page.aspx", "" ),
				new HttpResponse( output ) );
			// No user agent is parsed, so capabilities are filled in by hand to describe an IE
			// client with W3C DOM, script and table support.
			HttpBrowserCapabilities browser = new HttpBrowserCapabilities();
			browser.Capabilities = new Hashtable();
			browser.Capabilities[ "browser" ] = "IE";
			browser.Capabilities[ "w3cdomversion" ] = "1.0";
			browser.Capabilities[ "ecmascriptversion" ] = "1.5";
			browser.Capabilities[ "javascript" ] = "true";
			browser.Capabilities[ "tables" ] = "true";
			context.Request.Browser = browser;
			// Runs the whole lifecycle synchronously, so the output is complete when this returns.
			ProcessRequest( context );
			return output.ToString();
		}
	}

	public class WebControlTests
	{
		/// <summary>
		/// The indexer opens the part properties to the tests for parts 1 to 4; any other number is
		/// ignored.
		/// </summary>
		private class TestAddress : IPAddress
		{
			public string this[ int part ]
			{
				set
				{
					if( part == 1 ) Part1 = value;
					if( part == 2 ) Part2 = value;
					if( part == 3 ) Part3 = value;
					if( part == 4 ) Part4 = value;
				}
			}
		}

		[Fact]
		public void IPAddress_RendersFourBoxesWithItsParts()
		{
			IPAddress address = new IPAddress();
			address.ID = "Ip";
			// The address is set inside the build delegate, after the control is on the page.
			string html = new TestPage( p => { p.Form1.Controls.Add( address ); address.Address = "10.0.0.1"; } ).Run();

			// The first box posts under the bare ID and the later ones under the ID plus their
			// number, up to Ip4.
			Assert.Contains( "name=\"Ip\"", html );
			Assert.Contains( "name=\"Ip4\"", html );
			// Splitting on "<input" gives one piece more than the number of inputs, so 4 inputs
			// give 5 pieces.
			Assert.Equal( 4, html.Split( new string[] { "<input" }, StringSplitOptions.None ).Length - 1 );
			Assert.Contains( "value=\"10\"", html );
			Assert.True( address.Page.ClientScript.IsClientScriptBlockRegistered( "Elrora.Web.UI.WebControls.IPAddress" ) );
		}

		[Fact]
		public void IPAddress_LoadPostDataJoinsPartsAndRaisesAddressChanged()
		{
			IPAddress address = new IPAddress();
			int changed = 0;
			address.AddressChanged += delegate { changed++; };
			NameValueCollection posted = new NameValueCollection();
			posted[ "Ip" ] = "192";
			posted[ "Ip2" ] = "168";
			// "007" reads as 7, as the assertion below shows.
			posted[ "Ip3" ] = "007";
			posted[ "Ip4" ] = "1";

			IPostBackDataHandler handler = address;
			// LoadPostData returns true when the joined address differs, and
			// RaisePostDataChangedEvent then raises AddressChanged once.
			Assert.True( handler.LoadPostData( "Ip", posted ) );
			handler.RaisePostDataChangedEvent();

			Assert.Equal( "192.168.7.1", address.Address );
			Assert.Equal( 1, changed );
			// Posting the same values again is no change.
			Assert.False( handler.LoadPostData( "Ip", posted ) );
			// An emptied box and a non-numeric one post as empty.
			posted[ "Ip3" ] = "";
			posted[ "Ip4" ] = "x";
			Assert.True( handler.LoadPostData( "Ip", posted ) );
			// The empty part and the non-numeric part are both left out, leaving only two parts.
			Assert.Equal( "192.168", address.Address );
		}

		[Fact]
		public void IPAddress_SkipsEmptyPartsAndKeepsOldValueOnBadInput()
		{
			TestAddress address = new TestAddress();
			// The empty part between the two dots is dropped, not kept as a blank.
			address.Address = "10..3.4";
			Assert.Equal( "10.3.4", address.Address );

			// A non-numeric part is refused and the address stays unchanged.
			address[ 1 ] = "x";
			Assert.Equal( "10.3.4", address.Address );
		}

		[Fact]
		public void DateDdl_RendersListsAndReadsDateFromChosenParts()
		{
			DateDdl date = new DateDdl();
			date.ID = "When";
			string html = new TestPage( p => { p.Form1.Controls.Add( date ); } ).Run();
			// Three lists are rendered: month, day and year.
			Assert.Equal( 3, html.Split( new string[] { "<select" }, StringSplitOptions.None ).Length - 1 );
			// Months are shown by short name, and the year list reaches 2049.
			Assert.Contains( ">Dec</option>", html );
			Assert.Contains( ">2049</option>", html );
			// With nothing chosen, Date is DateTime.MinValue.
			Assert.Equal( DateTime.MinValue, date.Date );

			date.Year = 2004;
			date.Month = 2;
			date.Day = 29;
			// 2004 is a leap year, so 29 February is valid.
			Assert.Equal( new DateTime( 2004, 2, 29 ), date.Date );
		}

		[Fact]
		public void DateDdl_DayListFollowsMonthAndYear()
		{
			DateDdl date = new DateDdl();
			date.ID = "When";
			TestPage page = new TestPage( p => { p.Form1.Controls.Add( date ); } );
			page.Run();
			// The child order is month, day, year, so index 1 is the day list and index 2 the year
			// list.
			DropDownList days = (DropDownList)date.Controls[ 1 ];
			// The day list stays disabled until a month is known.
			Assert.False( days.Enabled );

			date.Date = new DateTime( 2004, 1, 31 );
			// Going from 31 January to 29 February makes the day list rebuild for February 2004.
			date.Date = new DateTime( 2004, 2, 29 );
			Assert.True( days.Enabled );
			// 29 days plus one more entry.
			Assert.Equal( 30, days.Items.Count );
			Assert.Equal( "29", days.SelectedItem.Text );
			Assert.Equal( "2004", ((DropDownList)date.Controls[ 2 ]).SelectedItem.Text );

			// Clearing the date resets the month to 0 and disables the day list again.
			date.Date = DateTime.MinValue;
			Assert.Equal( 0, date.Month );
			Assert.False( days.Enabled );
		}

		[Fact]
		public void DateDdl_PostBacksKeepAValidDayList()
		{
			object state = null;
			// With no values the request is a first request with no post data.
			Assert.Equal( DateTime.MinValue, RequestDate( ref state ).Date );

			// February 2004 chosen before a day: 29 days.
			DateDdl date = RequestDate( ref state, "Feb", null, "2004" );
			// February 2004 chosen with no day gives 29 days plus the extra entry.
			Assert.Equal( 30, ((DropDownList)date.Controls[ 1 ]).Items.Count );

			// 31 March 2004, then April: the day is dropped and April has 30 days.
			RequestDate( ref state, "Mar", null, "2004" );
			date = RequestDate( ref state, "Mar", "31", "2004" );
			Assert.Equal( new DateTime( 2004, 3, 31 ), date.Date );
			// 31 April does not exist, so the day is dropped and Date reads MinValue; April's 30
			// days plus the extra entry make 31.
			date = RequestDate( ref state, "Apr", "31", "2004" );
			Assert.Equal( 31, ((DropDownList)date.Controls[ 1 ]).Items.Count );
			Assert.Equal( DateTime.MinValue, date.Date );

			// 29 February 2004, then the year 2005: 28 days, and the day is dropped.
			RequestDate( ref state, "Feb", null, "2004" );
			RequestDate( ref state, "Feb", "29", "2004" );
			date = RequestDate( ref state, "Feb", "29", "2005" );
			// February 2005 has 28 days, plus the extra entry; the chosen 29 is dropped while the
			// year is kept.
			Assert.Equal( 29, ((DropDownList)date.Controls[ 1 ]).Items.Count );
			Assert.Equal( DateTime.MinValue, date.Date );
			Assert.Equal( 2005, date.Year );

			// 2004 chosen and then "---": no year, so the 10th of March reads in the current year.
			RequestDate( ref state, "Mar", "10", "2004" );
			date = RequestDate( ref state, "Mar", "10", "---" );
			// Posting "---" as the year clears it to 0.
			Assert.Equal( 0, date.Year );
			Assert.Equal( new DateTime( DateTime.Now.Year, 3, 10 ), date.Date );

			// 10 March with no year ever chosen: the current year as well.
			state = null;
			RequestDate( ref state );
			RequestDate( ref state, "Mar", null, "---" );
			date = RequestDate( ref state, "Mar", "10", "---" );
			Assert.Equal( new DateTime( DateTime.Now.Year, 3, 10 ), date.Date );
		}

		/// <summary>
		/// Requests a page holding one DateDdl with the page state of the last request; values are
		/// what the month, day and year lists post (a disabled list, null, posts nothing), none on the
		/// first request.
		/// </summary>
		private static DateDdl RequestDate( ref object state, params string[] values )
		{
			DateDdl date = new DateDdl();
			date.ID = "When";
			// --The page state does not carry the event validation data: the test's own posts skip that check.
			TestPage page = new TestPage( p => { p.EnableEventValidation = false; p.Form1.Controls.Add( date ); } );
			// With no values PostData stays null, which TestPage treats as a first request.
			if( values.Length > 0 )
			{
				page.PostData = new NameValueCollection();
				// An empty event target means no control raised a post back event, so only changed
				// data is processed.
				page.PostData[ "__EVENTTARGET" ] = "";
				for( int i = 0; i < values.Length; ++i )
				{
					if( values[ i ] != null )
						page.PostData[ "ctl0" + i ] = values[ i ];
				}
			}
			// State goes in before Run and the newly saved state comes out after, ready for the
			// next call.
			page.State = state;
			page.Run();
			state = page.State;
			return date;
		}

		[Fact]
		public void DesignComment_WritesCommentOnlyWithOutput()
		{
			DesignComment comment = new DesignComment();
			// {1} is replaced by the container's ID, here Form1.
			comment.Text = "  placed in {1}  ";
			string silent = new TestPage( p => { p.Form1.Controls.Add( comment ); } ).Run();
			// Output is off by default, so no comment is written.
			Assert.DoesNotContain( "<!--", silent );

			DesignComment shown = new DesignComment();
			shown.Text = "placed in {1}";
			shown.Output = true;
			string html = new TestPage( p => { p.Form1.Controls.Add( shown ); } ).Run();
			Assert.Contains( "<!-- placed in Form1 -->", html );
		}

		[Fact]
		public void FrameBuster_RegistersScriptOnlyOnFirstRequest()
		{
			// A first request with Bust on registers the script.
			Assert.True( Busts( null, true ) );

			NameValueCollection posted = new NameValueCollection();
			posted[ "__EVENTTARGET" ] = "";
			// A post back does not register it, and neither does a first request with Bust off.
			Assert.False( Busts( posted, true ) );
			Assert.False( Busts( null, false ) );
		}

		private static bool Busts( NameValueCollection posted, bool bust )
		{
			FrameBuster buster = new FrameBuster();
			buster.Bust = bust;
			TestPage page = new TestPage( p => { p.Form1.Controls.Add( buster ); } );
			page.PostData = posted;
			page.Run();
			// The registration is read from the page after Run has finished.
			return page.ClientScript.IsClientScriptBlockRegistered( "FrameBuster" );
		}

		[Fact]
		public void EventTarget_HooksListedControlToItsButton()
		{
			TextBox box = new TextBox();
			box.ID = "NameBox";
			TextBox other = new TextBox();
			other.ID = "Other";
			Button button = new Button();
			button.ID = "Go";
			EventTarget target = new EventTarget();
			// Maps the ID of the control to watch to the ID of the button to click.
			target.Targets.Add( "NameBox", "Go" );

			string html = new TestPage( p =>
			{
				p.Form1.Controls.Add( box );
				p.Form1.Controls.Add( other );
				p.Form1.Controls.Add( button );
				p.Form1.Controls.Add( target );
			} ).Run();

			// Enter (keyCode 13) in the box clicks the Go button, and the handler is rendered into
			// the page.
			Assert.Contains( "if( event.keyCode == 13 ){ Go.click();", box.Attributes[ "onkeypress" ] );
			Assert.Contains( "onkeypress=", html );
			// A control not listed gets no handler.
			Assert.Null( other.Attributes[ "onkeypress" ] );
		}

		[Fact]
		public void EventTarget_DefaultTargetKeepsExistingHandlerAndFindsNearestButton()
		{
			Panel outer = new Panel();
			TextBox box = new TextBox();
			box.ID = "Box";
			// The existing handler must stay in front of the added one.
			box.Attributes[ "onkeypress" ] = "count()";
			Button pageButton = new Button();
			pageButton.ID = "Go";
			TestContainer inner = new TestContainer();
			inner.ID = "Inner";
			TextBox innerBox = new TextBox();
			innerBox.ID = "InnerBox";
			Button innerButton = new Button();
			innerButton.ID = "Go";
			inner.Controls.Add( innerBox );
			inner.Controls.Add( innerButton );
			EventTarget target = new EventTarget();
			// With a default target, text boxes get a handler without being listed.
			target.DefaultTarget = "Go";

			new TestPage( p =>
			{
				outer.Controls.Add( box );
				p.Form1.Controls.Add( outer );
				p.Form1.Controls.Add( pageButton );
				p.Form1.Controls.Add( inner );
				p.Form1.Controls.Add( target );
			} ).Run();

			Assert.StartsWith( "count();if( event.keyCode == 13 ){ Go.click();", box.Attributes[ "onkeypress" ] );
			// The inner box calls the button by its full client ID, which differs from "Go" as the
			// next assertion checks. So the lookup found the Go inside its own naming container,
			// not the page-level one.
			Assert.Contains( innerButton.ClientID + ".click()", innerBox.Attributes[ "onkeypress" ] );
			Assert.NotEqual( "Go", innerButton.ClientID );
		}

		/// <summary>
		/// Implementing INamingContainer gives its children their own name scope, so its Go button
		/// does not clash with the page's.
		/// </summary>
		private class TestContainer : Control, INamingContainer
		{
		}

		[Fact]
		public void WebUtility_FindsControlsAndIgnoresEmptyIds()
		{
			Control root = new Control();
			Control child = new Control();
			Control named = new Control();
			named.ID = "Deep";
			root.Controls.Add( child );
			child.Controls.Add( named );
			// The literal has no ID; the lookup must pass over it.
			child.Controls.Add( new LiteralControl( "x" ) );

			Assert.Same( named, WebUtility.FindControlRecursive( root, "Deep" ) );
			// A null or empty ID finds nothing instead of matching controls that have no ID.
			Assert.Null( WebUtility.FindControlRecursive( root, null ) );
			Assert.Null( WebUtility.FindControlRecursive( root, "" ) );
			Assert.Null( WebUtility.FindControlRecursive( root, "Missing" ) );
		}

		[Fact]
		public void WebUtility_MakeWebColorWritesHex()
		{
			// Each channel is written as two uppercase hex digits after #, so 128 becomes 80.
			Assert.Equal( "#FF8000", WebUtility.MakeWebColor( System.Drawing.Color.FromArgb( 255, 128, 0 ) ) );
			Assert.Equal( "#000000", WebUtility.MakeWebColor( System.Drawing.Color.Black ) );
		}
	}
}
