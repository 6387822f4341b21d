/*
 * Drives WizardForm through its buttons to test step navigation, task execution and rollback, and
 * file backup and restore. Each TestStep writes its Name into WizardData.SharedData["choice"] when
 * committed, and WriteTask reads that value when executed, so SeenValue shows which step committed
 * last or that a task never ran. WriteTask backs a file up before writing it and restores it on
 * rollback. xUnit makes a new WizardTests per test, so each test gets its own temporary directory,
 * deleted in Dispose.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Elrora.Windows.Forms.Wizard;
using Xunit;

namespace Tests.Wizard
{
	/// <summary>
	/// Writes new text into a file after backing it up; RollBack restores it.
	/// </summary>
	public class WriteTask : Task
	{
		public string File;
		public string Text;
		/// <summary>
		/// Fail makes Execute return false after writing; Throw throws before any backup or write.
		/// </summary>
		public bool Fail;
		public bool Throw;
		public bool RolledBack;
		public object SeenValue;

		protected override bool Execute()
		{
			// Read before the Throw check, so a non-null value proves Execute was entered.
			SeenValue = WizardData.SharedData[ "choice" ];
			if( Throw )
				throw new InvalidOperationException( "disk full" );
			if( File != null )
			{
				// A copy, not a move, so the file remains to be overwritten and RollBack can put
				// the old text back.
				BackupFile( File, false );
				System.IO.File.WriteAllText( File, Text );
			}
			return !Fail;
		}

		protected override bool RollBack()
		{
			RolledBack = true;
			if( File != null )
				RestoreFile( File );
			return true;
		}

		public override string GetTaskDescription( bool presentTense )
		{
			return presentTense ? "Writing" : "Wrote";
		}

		/// <summary>
		/// Backup and Restore expose the protected helpers to the backup tests.
		/// </summary>
		public void Backup( string path, bool move )
		{
			BackupFile( path, move );
		}

		public void Restore( string path )
		{
			RestoreFile( path );
		}
	}

	public class TestStep : StandardStep
	{
		/// <summary>
		/// Refuse cancels the commit so the wizard stays on this step; NoBack turns Back off each
		/// time the step is shown; Shown counts showings.
		/// </summary>
		public bool Refuse;
		public bool NoBack;
		public int Shown;

		public TestStep( string name )
		{
			Name = name;
			Title = name + " title";
		}

		protected override void OnShowStep( EventArgs e )
		{
			base.OnShowStep( e );
			Shown++;
			// Set after the base call; OnShowStep_CanTurnBackOff checks it is still off once the
			// step is showing.
			if( NoBack )
				Wizard.BackEnabled = false;
		}

		protected override void OnCommitStep( CancelEventArgs e )
		{
			base.OnCommitStep( e );
			if( Refuse )
			{
				e.Cancel = true;
				// Returning here leaves choice untouched, so a refused step records nothing.
				return;
			}
			WizardData.SharedData[ "choice" ] = Name;
		}
	}

	public class WizardTests : IDisposable
	{
		private readonly string _dir = Path.Combine( Path.GetTempPath(), "wizardtests-" + Guid.NewGuid().ToString( "N" ) );

		public WizardTests()
		{
			Directory.CreateDirectory( _dir );
		}

		public void Dispose()
		{
			Directory.Delete( _dir, true );
		}

		private static void Click( Form form, string name )
		{
			((Button)form.Controls.Find( name, true )[ 0 ]).PerformClick();
			// Lets queued window messages run before the caller asserts.
			Application.DoEvents();
		}

		private static bool Enabled( Form form, string name )
		{
			return form.Controls.Find( name, true )[ 0 ].Enabled;
		}

		[Fact]
		public void Finish_SecondTaskFails_FirstIsRolledBackAndFileRestored()
		{
			string file = Path.Combine( _dir, "settings.config" );
			File.WriteAllText( file, "original" );
			WriteTask first = new WriteTask { File = file, Text = "changed" };
			WriteTask second = new WriteTask { Fail = true };

			using( WizardForm wizard = new WizardForm() )
			{
				wizard.Steps.Add( new TestStep( "Only" ) );
				wizard.Tasks.Add( first );
				wizard.Tasks.Add( second );
				wizard.Show();
				Click( wizard, "FinishButton" );

				// second returns false, so both tasks are rolled back, second included, and the
				// file reads original again.
				Assert.NotEqual( DialogResult.OK, wizard.DialogResult );
				Assert.True( first.RolledBack );
				Assert.True( second.RolledBack );
				Assert.Equal( "original", File.ReadAllText( file ) );
				Assert.Equal( "Only", first.SeenValue );
				// After the failure Cancel stays available while Finish is disabled.
				Assert.True( Enabled( wizard, "CancelWizardButton" ) );
				Assert.False( Enabled( wizard, "FinishButton" ) );
			}
		}

		[Fact]
		public void Finish_TaskThrows_EarlierTasksRolledBackLaterNotRun()
		{
			string file = Path.Combine( _dir, "a.txt" );
			File.WriteAllText( file, "original" );
			WriteTask first = new WriteTask { File = file, Text = "changed" };
			WriteTask second = new WriteTask { Throw = true };
			WriteTask third = new WriteTask();

			using( WizardForm wizard = new WizardForm() )
			{
				wizard.Steps.Add( new TestStep( "Only" ) );
				wizard.Tasks.Add( first );
				wizard.Tasks.Add( second );
				wizard.Tasks.Add( third );
				wizard.Show();
				Click( wizard, "FinishButton" );

				Assert.True( first.RolledBack );
				// Tasks after the throwing one never run and are not rolled back.
				Assert.Null( third.SeenValue );
				Assert.False( third.RolledBack );
				Assert.Equal( "original", File.ReadAllText( file ) );
				ListBox list = (ListBox)wizard.Controls.Find( "TaskList", true )[ 0 ];
				// Item 1 is the second task's line, which carries the exception's message.
				Assert.Contains( "disk full", (string)list.Items[ 1 ] );
			}
		}

		[Fact]
		public void Finish_AllTasksSucceed_ResultOkAndChangesKept()
		{
			string file = Path.Combine( _dir, "b.txt" );
			File.WriteAllText( file, "original" );
			WriteTask task = new WriteTask { File = file, Text = "changed" };

			using( WizardForm wizard = new WizardForm() )
			{
				wizard.Steps.Add( new TestStep( "Only" ) );
				wizard.Tasks.Add( task );
				wizard.Show();
				Click( wizard, "FinishButton" );

				Assert.Equal( DialogResult.OK, wizard.DialogResult );
				Assert.False( task.RolledBack );
				Assert.Equal( "changed", File.ReadAllText( file ) );
				// The backup is gone, so a late restore changes nothing.
				task.Restore( file );
				Assert.Equal( "changed", File.ReadAllText( file ) );
			}
		}

		[Fact]
		public void Steps_CancelKeepsStepNextStepJumpsBackReturns()
		{
			TestStep first = new TestStep( "First" );
			TestStep skipped = new TestStep( "Skipped" );
			TestStep last = new TestStep( "Last" );
			WriteTask task = new WriteTask();

			using( WizardForm wizard = new WizardForm() )
			{
				wizard.Steps.Add( first );
				wizard.Steps.Add( skipped );
				wizard.Steps.Add( last );
				wizard.Tasks.Add( task );
				wizard.Show();
				Assert.True( first.Visible );
				Assert.False( Enabled( wizard, "BackButton" ) );
				// Finish is off until the last step is reached.
				Assert.False( Enabled( wizard, "FinishButton" ) );

				first.Refuse = true;
				Click( wizard, "NextButton" );
				Assert.True( first.Visible );

				first.Refuse = false;
				// NextStep by name jumps straight to Last, so Skipped is never shown.
				wizard.Steps[ "First" ].NextStep = "Last";
				Click( wizard, "NextButton" );
				Assert.True( last.Visible );
				Assert.Equal( 0, skipped.Shown );
				Assert.True( Enabled( wizard, "BackButton" ) );
				Assert.True( Enabled( wizard, "FinishButton" ) );
				Assert.False( Enabled( wizard, "NextButton" ) );

				Click( wizard, "BackButton" );
				Assert.True( first.Visible );
				// Shown is 2: once when the wizard opened and once after Back.
				Assert.Equal( 2, first.Shown );

				Click( wizard, "NextButton" );
				Click( wizard, "FinishButton" );
				Assert.Equal( DialogResult.OK, wizard.DialogResult );
				// Last's commit overwrote First's value before the task ran.
				Assert.Equal( "Last", task.SeenValue );
			}
		}

		[Fact]
		public void OnShowStep_CanTurnBackOff()
		{
			using( WizardForm wizard = new WizardForm() )
			{
				wizard.Steps.Add( new TestStep( "First" ) );
				wizard.Steps.Add( new TestStep( "Second" ) { NoBack = true } );
				wizard.Show();
				Click( wizard, "NextButton" );
				Assert.True( wizard.Steps[ "Second" ].Visible );
				Assert.False( wizard.BackEnabled );
			}
		}

		[Fact]
		public void BackupFile_CopyThenRestorePutsOldContentBack()
		{
			string file = Path.Combine( _dir, "c.txt" );
			File.WriteAllText( file, "one" );
			WriteTask task = new WriteTask();

			task.Backup( file, false );
			Assert.Equal( "one", File.ReadAllText( file ) );
			File.WriteAllText( file, "two" );
			// Only the first backup of a path counts.
			task.Backup( file, false );
			File.WriteAllText( file, "three" );
			task.Restore( file );

			Assert.Equal( "one", File.ReadAllText( file ) );
		}

		[Fact]
		public void BackupFile_MoveFreesPathForFileMove()
		{
			string file = Path.Combine( _dir, "key.bak" );
			string other = Path.Combine( _dir, "key.snk" );
			File.WriteAllText( file, "old backup" );
			File.WriteAllText( other, "key" );
			WriteTask task = new WriteTask();

			// A move leaves the path empty, so File.Move, which fails when its target exists, can
			// succeed; the restore then puts old backup back over the moved key.
			task.Backup( file, true );
			Assert.False( File.Exists( file ) );
			File.Move( other, file );
			task.Restore( file );

			Assert.Equal( "old backup", File.ReadAllText( file ) );
		}

		[Fact]
		public void RestoreFile_DeletesFileThatDidNotExistAtBackup()
		{
			string file = Path.Combine( _dir, "new.txt" );
			WriteTask task = new WriteTask();

			// The path does not exist yet, so the backup records its absence and the restore
			// deletes the new file.
			task.Backup( file, false );
			File.WriteAllText( file, "created" );
			task.Restore( file );

			Assert.False( File.Exists( file ) );
			// A path never backed up is left alone.
			File.WriteAllText( file, "kept" );
			// The first restore used up the record, so this one leaves the file in place.
			task.Restore( file );
			Assert.True( File.Exists( file ) );
		}
	}
}
