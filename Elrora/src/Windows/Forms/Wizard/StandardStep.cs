using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elrora.Windows.Forms.Wizard
{
	/// <summary>
	/// A page of a wizard: a panel whose Title and SubTitle the wizard shows above it. The wizard
	/// calls OnShowStep each time the step appears and OnCommitStep when the user leaves it with
	/// Next or Finish; setting e.Cancel there keeps the user on the step.
	/// </summary>
	public class StandardStep : UserControl
	{
		private string _title = "";
		private string _subTitle = "";
		private string _nextStep = "";
		private WizardForm _wizard = null;

		public StandardStep()
		{
			Dock = DockStyle.Fill;
		}

		[Category( "Appearance" ), DefaultValue( "" )]
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		[Category( "Appearance" ), DefaultValue( "" )]
		public string SubTitle
		{
			get
			{
				return _subTitle;
			}
			set
			{
				_subTitle = value;
			}
		}

		/// <summary>
		/// Name of the step that Next goes to; empty means the step after this one in Steps.
		/// </summary>
		[Category( "Behavior" ), DefaultValue( "" )]
		public string NextStep
		{
			get
			{
				return _nextStep;
			}
			set
			{
				_nextStep = value;
			}
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public WizardForm Wizard
		{
			get
			{
				return _wizard;
			}
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public WizardData WizardData
		{
			get
			{
				return _wizard == null ? null : _wizard.WizardData;
			}
		}

		internal void SetWizard( WizardForm wizard )
		{
			_wizard = wizard;
		}

		/// <summary>
		/// Called each time the step is shown, after the wizard has set its buttons.
		/// </summary>
		protected virtual void OnShowStep( EventArgs e )
		{
		}

		/// <summary>
		/// Called when the user leaves the step forwards; e.Cancel keeps the user on it.
		/// </summary>
		protected virtual void OnCommitStep( CancelEventArgs e )
		{
		}

		internal void PerformShowStep()
		{
			OnShowStep( EventArgs.Empty );
		}

		internal bool PerformCommitStep()
		{
			CancelEventArgs e = new CancelEventArgs();
			OnCommitStep( e );
			return !e.Cancel;
		}
	}
}
