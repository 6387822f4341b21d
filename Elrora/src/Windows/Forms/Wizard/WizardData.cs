using System;
using System.Collections;

namespace Elrora.Windows.Forms.Wizard
{
	/// <summary>
	/// Data shared by a wizard's steps and tasks: the steps store what the user chose under a
	/// key and the tasks read it back. A missing key reads as null.
	/// </summary>
	public class WizardData
	{
		private Hashtable _sharedData = new Hashtable();

		public Hashtable SharedData
		{
			get
			{
				return _sharedData;
			}
		}
	}
}
