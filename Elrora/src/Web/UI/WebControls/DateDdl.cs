using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Elrora.Web.UI.WebControls
{
	/// <summary>
	/// Composite date picker built from three dropdowns; Month, Day and Year are list indexes
	/// stored in view state, with 0 meaning "not chosen".
	/// </summary>
	public class DateDdl : Control
	{
		private DropDownList _month = null;
		private DropDownList _day = null;
		private DropDownList _year = null;

		public DateDdl()
		{

		}

		[Bindable(true)]
		public DateTime Date
		{
			get
			{
				// With no month or day chosen the date reads as DateTime.MinValue; an unset year
				// (0) reads as the current year.
				if( Month == 0 || Day == 0 )
					return DateTime.MinValue;

				return new DateTime( Year == 0 ? DateTime.Now.Year : Year, Month, Day );
			}
			set
			{
				// MinValue clears all three parts, so a round trip through Date keeps "nothing
				// picked".
				if( value == DateTime.MinValue )
				{
					Month = 0;
					Year = 0;
					Day = 0;
				}
				else
				{
					// Month goes last: its setter rebuilds the day list from Date, which must
					// already hold the new year and day.
					Year = value.Year;
					Day = value.Day;
					Month = value.Month;
				}
			}
		}

		[Bindable(true)]
		[DefaultValue(0)]
		public int Month
		{
			get
			{
				if( ViewState[ "Month" ] == null )
					return 0;

				return (int)ViewState[ "Month" ];
			}
			set
			{
				ViewState[ "Month" ] = value;
				if( ChildControlsCreated )
				{
					// The month index equals the month number because item 0 is the "---"
					// placeholder, so Jan is 1.
					_month.SelectedIndex = value;
					// Changing the month rebuilds the day list, since the number of days depends
					// on it.
					UpdateDays();
				}
			}
		}

		[Bindable(true)]
		[DefaultValue(0)]
		public int Year
		{
			get
			{
				if( ViewState[ "Year" ] == null )
					return 0;
				return (int)ViewState[ "Year" ];
			}
			set
			{
				ViewState[ "Year" ] = value;
				if( ChildControlsCreated )
				{
					if( value == 0 )
						_year.SelectedIndex = 0;
					else
						_year.SelectedIndex = value - 1899;
				}
			}
		}

		[DefaultValue(0)]
		[Bindable(true)]
		public int Day
		{
			get
			{
				if( ViewState[ "Day" ] == null )
					return 0;
				return (int)ViewState[ "Day" ];
			}
			set
			{
				ViewState[ "Day" ] = value;
				if( ChildControlsCreated )
				{
					// As with months, the "---" item at index 0 makes day index equal the day
					// number.
					_day.SelectedIndex = value;
				}
			}
		}

		protected override void CreateChildControls()
		{
			if( ChildControlsCreated )
				return;

			_month = new DropDownList( );
			_month.SelectedIndexChanged += new EventHandler( _month_SelectedIndexChanged );
			Controls.Add( _month );

			_day = new DropDownList();
			_day.SelectedIndexChanged += new EventHandler( _day_SelectedIndexChanged );
			Controls.Add( _day );

			_year = new DropDownList();
			_year.SelectedIndexChanged += new EventHandler( _year_SelectedIndexChanged );
			Controls.Add( _year );

			// Items are only filled on the first request; on postback the lists restore their
			// items from their own view state.
			if( Page.IsPostBack == false )
			{
				_month.Items.Add( "---" );
				_month.Items.Add( "Jan" );
				_month.Items.Add( "Feb" );
				_month.Items.Add( "Mar" );
				_month.Items.Add( "Apr" );
				_month.Items.Add( "May" );
				_month.Items.Add( "Jun" );
				_month.Items.Add( "Jul" );
				_month.Items.Add( "Aug" );
				_month.Items.Add( "Sep" );
				_month.Items.Add( "Oct" );
				_month.Items.Add( "Nov" );
				_month.Items.Add( "Dec" );
				_month.AutoPostBack = true;

				UpdateDays();

				_year.Items.Add( "---" );
				// The list covers 1900 through 2049; years outside that range have no matching
				// index.
				for( int i=1900; i<2050; ++i )
				{
					ListItem item = new ListItem( i.ToString() );
					_year.Items.Add( item );
					if( Year == i )
						item.Selected = true;
				}
			}

			ChildControlsCreated = true;
		}

		protected override void OnInit(EventArgs e)
		{
			// Children are built during Init so the dropdowns exist before postback data and
			// change events are processed.
			EnsureChildControls();
			
			base.OnInit (e);
		}

		protected override void RenderChildren(HtmlTextWriter writer)
		{
			EnsureChildControls();

			base.RenderChildren (writer);
		}


		private void _month_SelectedIndexChanged(object sender, EventArgs e)
		{
			Month = _month.SelectedIndex;
			UpdateDays();
		}

		private void UpdateDays()
		{
			_day.Items.Clear();
			_day.Items.Add( "---" );
			if( Month == 0 )
			{
				_month.Items[ 0 ].Selected = true;
				_day.Enabled = false;
			}
			else
			{
				_month.Items[ Month ].Selected = true;
				_day.Enabled = true;

				// The day count uses the chosen year, or the current year while none is chosen;
				// the +1 makes the loop bound inclusive, e.g. February 2004 gives 30 and items 1
				// to 29. A chosen day past the month's end is dropped.
				int maxDay = DateTime.DaysInMonth( Year > 0 ? Year : DateTime.Now.Year, Month ) + 1;
				if( Day >= maxDay )
					Day = 0;
				for( int i=1; i<maxDay; ++i )
				{
					ListItem item = new ListItem( i.ToString() );
					_day.Items.Add( item );
					if( Day == i )
						item.Selected = true;
				}
			}
		}

		private void _day_SelectedIndexChanged(object sender, EventArgs e)
		{
			Day = _day.SelectedIndex;
		}

		private void _year_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Inverse of the Year setter: index 0 ("---") becomes 0 and index 1 becomes 1900.
			// The day count depends on the year too.
			Year = _year.SelectedIndex == 0 ? 0 : _year.SelectedIndex + 1899;
			UpdateDays();
		}
	}

}
