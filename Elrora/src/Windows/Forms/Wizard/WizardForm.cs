/*
 * Runs the wizard's navigation and its finishing work. StepCollection hands each added step to
 * AttachStep, which parks it hidden in StepPanel. Next commits the current step, pushes it on
 * _history and shows the step FindNextStep picks, while Back pops that stack. Finish commits the
 * last step, swaps the steps for TaskList and calls RunTasks. RunTasks gives every task the one
 * shared WizardData, and on failure RollBack undoes the tasks in reverse order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Windows.Forms.Wizard
{
	/// <summary>
	/// A wizard dialog: shows its Steps with Back, Next, Finish and Cancel, and on Finish runs its
	/// Tasks in order, listing each task's description. When a task fails or throws, the tasks
	/// already run (the failing one included, as it may have done part of its work) are rolled
	/// back in reverse order. The dialog result is OK once every task has succeeded.
	/// </summary>
	public class WizardForm : Form
	{
		internal Panel HeaderPanel;
		internal Label TitleLabel;
		internal Label SubTitleLabel;
		internal Panel StepPanel;
		internal ListBox TaskList;
		internal Panel ButtonPanel;
		internal Button BackButton;
		internal Button NextButton;
		internal Button FinishButton;
		internal Button CancelWizardButton;

		private StepCollection _steps;
		private List<Task> _tasks = new List<Task>();
		private WizardData _wizardData = new WizardData();
		private StandardStep _current = null;
		/// <summary>
		/// Holds the steps left through Next, newest on top, so Back retraces the path actually
		/// taken even when a NextStep jumped ahead.
		/// </summary>
		private Stack _history = new Stack();

		public WizardForm()
		{
			// AttachStep adds steps to StepPanel, which exists only once InitializeComponent has
			// run, so steps can be added only after construction.
			_steps = new StepCollection( this );
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.HeaderPanel = new Panel();
			this.TitleLabel = new Label();
			this.SubTitleLabel = new Label();
			this.StepPanel = new Panel();
			this.TaskList = new ListBox();
			this.ButtonPanel = new Panel();
			this.BackButton = new Button();
			this.NextButton = new Button();
			this.FinishButton = new Button();
			this.CancelWizardButton = new Button();
			this.HeaderPanel.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.SuspendLayout();
			this.TitleLabel.Font = new Font( this.Font, FontStyle.Bold );
			this.TitleLabel.Location = new Point( 16, 10 );
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new Size( 514, 18 );
			this.SubTitleLabel.Location = new Point( 32, 30 );
			this.SubTitleLabel.Name = "SubTitleLabel";
			this.SubTitleLabel.Size = new Size( 498, 30 );
			this.HeaderPanel.BackColor = Color.White;
			this.HeaderPanel.Controls.AddRange( new Control[] { this.TitleLabel, this.SubTitleLabel } );
			this.HeaderPanel.Dock = DockStyle.Top;
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new Size( 546, 64 );
			this.TaskList.Dock = DockStyle.Fill;
			this.TaskList.IntegralHeight = false;
			this.TaskList.Name = "TaskList";
			this.TaskList.Visible = false;
			this.StepPanel.Controls.Add( this.TaskList );
			this.StepPanel.Dock = DockStyle.Fill;
			this.StepPanel.Name = "StepPanel";
			this.BackButton.Location = new Point( 218, 12 );
			this.BackButton.Name = "BackButton";
			this.BackButton.Text = "< &Back";
			this.BackButton.Click += new EventHandler( this.OnBackClick );
			this.NextButton.Location = new Point( 294, 12 );
			this.NextButton.Name = "NextButton";
			this.NextButton.Text = "&Next >";
			this.NextButton.Click += new EventHandler( this.OnNextClick );
			this.FinishButton.Location = new Point( 380, 12 );
			this.FinishButton.Name = "FinishButton";
			this.FinishButton.Text = "&Finish";
			this.FinishButton.Click += new EventHandler( this.OnFinishClick );
			this.CancelWizardButton.DialogResult = DialogResult.Cancel;
			this.CancelWizardButton.Location = new Point( 462, 12 );
			this.CancelWizardButton.Name = "CancelWizardButton";
			this.CancelWizardButton.Text = "Cancel";
			this.ButtonPanel.Controls.AddRange( new Control[] { this.BackButton, this.NextButton, this.FinishButton, this.CancelWizardButton } );
			this.ButtonPanel.Dock = DockStyle.Bottom;
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new Size( 546, 48 );
			this.CancelButton = this.CancelWizardButton;
			this.ClientSize = new Size( 546, 464 );
			this.Controls.AddRange( new Control[] { this.StepPanel, this.ButtonPanel, this.HeaderPanel } );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.HeaderPanel.ResumeLayout( false );
			this.ButtonPanel.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// The steps, in the order Next walks them unless a step names its NextStep.
		/// </summary>
		public StepCollection Steps
		{
			get
			{
				return _steps;
			}
		}

		/// <summary>
		/// The tasks Finish runs, in order.
		/// </summary>
		public List<Task> Tasks
		{
			get
			{
				return _tasks;
			}
		}

		public WizardData WizardData
		{
			get
			{
				return _wizardData;
			}
		}

		/// <summary>
		/// Whether Back can be clicked; a step may turn it off in OnShowStep.
		/// </summary>
		public bool BackEnabled
		{
			get
			{
				return BackButton.Enabled;
			}
			set
			{
				BackButton.Enabled = value;
			}
		}

		internal void AttachStep( StandardStep step )
		{
			step.SetWizard( this );
			step.Visible = false;
			StepPanel.Controls.Add( step );
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// With no steps, _current stays null, which UpdateButtons treats as the last step, so
			// only Finish is enabled.
			if( _current == null && Steps.Count > 0 )
				ShowStep( Steps[ 0 ] );
			else if( Steps.Count == 0 )
				UpdateButtons();
		}

		private StandardStep FindNextStep( StandardStep step )
		{
			// With steps A, B, C: A.NextStep "C" gives C, while an unknown name such as "X" falls
			// back to B. C gives null, which makes it the last step.
			if( step.NextStep != null && step.NextStep.Length > 0 && Steps[ step.NextStep ] != null )
				return Steps[ step.NextStep ];

			int index = Steps.IndexOf( step ) + 1;
			return index < Steps.Count ? Steps[ index ] : null;
		}

		private void ShowStep( StandardStep step )
		{
			if( _current != null )
				_current.Visible = false;

			_current = step;
			TitleLabel.Text = step.Title;
			SubTitleLabel.Text = step.SubTitle;
			step.Visible = true;
			// The buttons are set before PerformShowStep so that a step changing BackEnabled in
			// OnShowStep keeps its change.
			UpdateButtons();
			step.PerformShowStep();
		}

		private void UpdateButtons()
		{
			bool last = _current == null || FindNextStep( _current ) == null;
			BackButton.Enabled = _history.Count > 0;
			NextButton.Enabled = !last;
			FinishButton.Enabled = last;
		}

		private void OnBackClick( object sender, EventArgs e )
		{
			if( _history.Count > 0 )
				ShowStep( (StandardStep)_history.Pop() );
		}

		private void OnNextClick( object sender, EventArgs e )
		{
			if( _current == null || !_current.PerformCommitStep() )
				return;

			StandardStep next = FindNextStep( _current );
			if( next == null )
				return;

			_history.Push( _current );
			ShowStep( next );
		}

		private void OnFinishClick( object sender, EventArgs e )
		{
			if( _current != null && !_current.PerformCommitStep() )
				return;

			if( _current != null )
				_current.Visible = false;
			TaskList.Visible = true;
			TitleLabel.Text = "Working";
			SubTitleLabel.Text = "";
			// Cancel is disabled too, so the dialog cannot be closed while tasks run. On success,
			// setting DialogResult closes a modal form.
			BackButton.Enabled = NextButton.Enabled = FinishButton.Enabled = CancelWizardButton.Enabled = false;

			if( RunTasks() )
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				TitleLabel.Text = "The changes were rolled back";
				CancelWizardButton.Text = "Close";
				CancelWizardButton.Enabled = true;
			}
		}

		private bool RunTasks()
		{
			TaskList.Items.Clear();
			foreach( Task task in Tasks )
				TaskList.Items.Add( task.GetTaskDescription( true ) );

			List<Task> done = new List<Task>();
			for( int i = 0; i < Tasks.Count; ++i )
			{
				Task task = Tasks[ i ];
				task.WizardData = WizardData;
				TaskList.SelectedIndex = i;
				// The tasks run on the UI thread, so this forces the highlighted row to repaint
				// before the task blocks.
				TaskList.Update();

				string error = null;
				try
				{
					if( !task.PerformExecute() )
						error = "failed";
				}
				catch( Exception ex )
				{
					error = ex.Message;
				}

				// The failing task joins done before the rollback, so its own RollBack runs as
				// well.
				done.Add( task );
				if( error != null )
				{
					TaskList.Items[ i ] = task.GetTaskDescription( true ) + " - " + error;
					RollBack( done );
					return false;
				}

				TaskList.Items[ i ] = task.GetTaskDescription( false );
			}

			foreach( Task task in done )
				task.DiscardBackups();

			return true;
		}

		private void RollBack( List<Task> done )
		{
			for( int i = done.Count - 1; i >= 0; --i )
			{
				string result;
				try
				{
					result = done[ i ].PerformRollBack() ? "rolled back" : "could not be rolled back";
				}
				catch( Exception ex )
				{
					result = "could not be rolled back: " + ex.Message;
				}

				// done matches Tasks index for index, and its last entry is the failed task, whose
				// error text is kept. For example, if task 2 of 0–2 fails, rows 1 and 0 get "… -
				// rolled back" while row 2 keeps its error.
				if( i < done.Count - 1 )
					TaskList.Items[ i ] = done[ i ].GetTaskDescription( false ) + " - " + result;
			}
		}
	}
}
