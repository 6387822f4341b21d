using System;
using System.Collections;
using System.IO;

namespace Elrora.Windows.Forms.Wizard
{
	/// <summary>
	/// One piece of work a wizard does after its last step. The wizard runs its tasks in order and,
	/// when one fails, rolls back those already run in reverse order; a task that changes files
	/// backs them up with BackupFile and puts them back with RestoreFile in RollBack.
	/// </summary>
	public abstract class Task
	{
		private WizardData _wizardData = null;
		// Original path to the copy taken aside, or to null when the file did not exist then.
		private Hashtable _backups = new Hashtable();

		/// <summary>
		/// The data of the wizard running the task.
		/// </summary>
		public WizardData WizardData
		{
			get
			{
				return _wizardData;
			}
			set
			{
				_wizardData = value;
			}
		}

		/// <summary>
		/// Does the task's work; returns false when it failed.
		/// </summary>
		protected virtual bool Execute()
		{
			return true;
		}

		/// <summary>
		/// Undoes what Execute did; returns false when that failed.
		/// </summary>
		protected virtual bool RollBack()
		{
			return true;
		}

		/// <summary>
		/// Describes the task, in the present tense while it runs and in the past tense once done.
		/// </summary>
		public abstract string GetTaskDescription( bool presentTense );

		internal bool PerformExecute()
		{
			return Execute();
		}

		internal bool PerformRollBack()
		{
			return RollBack();
		}

		/// <summary>
		/// Keeps the file's current state so RestoreFile can put it back. With move the file is
		/// moved aside (so the path is free afterwards), otherwise it is copied. A file that does not
		/// exist is noted as missing, and restoring deletes whatever was written there since. Only
		/// the first backup of a path counts.
		/// </summary>
		protected void BackupFile( string path, bool move )
		{
			if( _backups.ContainsKey( path ) )
				return;

			string backup = null;
			if( File.Exists( path ) )
			{
				backup = Path.GetTempFileName();
				File.Delete( backup );
				if( move )
					File.Move( path, backup );
				else
					File.Copy( path, backup );
			}

			_backups[ path ] = backup;
		}

		/// <summary>
		/// Puts back the file as BackupFile found it; does nothing for a path never backed up.
		/// </summary>
		protected void RestoreFile( string path )
		{
			if( !_backups.ContainsKey( path ) )
				return;

			string backup = (string)_backups[ path ];
			if( File.Exists( path ) )
				File.Delete( path );
			if( backup != null )
				File.Move( backup, path );

			_backups.Remove( path );
		}

		/// <summary>
		/// Deletes the copies once the wizard has finished for good.
		/// </summary>
		internal void DiscardBackups()
		{
			foreach( string backup in _backups.Values )
			{
				if( backup != null && File.Exists( backup ) )
					File.Delete( backup );
			}

			_backups.Clear();
		}
	}
}
