using System;
using System.Collections;

namespace Elrora.Windows.Forms.Wizard
{
	/// <summary>
	/// The steps of a wizard in the order Next walks them, also found by step name.
	/// </summary>
	public class StepCollection : CollectionBase
	{
		private WizardForm _wizard;

		internal StepCollection( WizardForm wizard )
		{
			_wizard = wizard;
		}

		public StandardStep this[ int index ]
		{
			get
			{
				return (StandardStep)List[ index ];
			}
		}

		/// <summary>
		/// The step whose Name is name, or null.
		/// </summary>
		public StandardStep this[ string name ]
		{
			get
			{
				foreach( StandardStep step in List )
				{
					if( step.Name == name )
						return step;
				}

				return null;
			}
		}

		public void Add( StandardStep step )
		{
			List.Add( step );
		}

		public int IndexOf( StandardStep step )
		{
			return List.IndexOf( step );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			_wizard.AttachStep( (StandardStep)value );
		}
	}
}
