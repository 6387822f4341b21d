namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// Binds a license to one machine: it is valid only on the machine whose
	/// <see cref="CurrentMachineId"/> was recorded in <see cref="MachineId"/>
	/// when the license was activated (and signed again).
	/// </summary>
	public class ActivationLimit : Limit
	{
		string _url;
		int _activations;
		DateTime _issued = DateTime.Now;
		string _machineId;

		/// <summary>
		/// Creates an activation limit.
		/// </summary>
		public ActivationLimit()
		{
		}

		/// <summary>
		/// Creates an activation limit with the activation address, the number of
		/// activations allowed and the issue date.
		/// </summary>
		public ActivationLimit(string url, int activations, DateTime issued)
		{
			_url = url;
			_activations = activations;
			_issued = issued;
		}

		/// <summary>
		/// Gets or sets the address of the activation server.
		/// </summary>
		[Category("Activation"), Description("The address of the activation server.")]
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		/// <summary>
		/// Gets or sets how many activations are allowed.
		/// </summary>
		[Category("Activation"), Description("How many activations are allowed.")]
		public int Activations
		{
			get { return _activations; }
			set { _activations = value; }
		}

		/// <summary>
		/// Gets or sets when the limit was issued.
		/// </summary>
		[Category("Activation"), Description("When the limit was issued.")]
		public DateTime Issued
		{
			get { return _issued; }
			set { _issued = value; }
		}

		/// <summary>
		/// Gets or sets the id of the activated machine (empty: not activated).
		/// </summary>
		[Category("Activation"), Description("The id of the activated machine; empty until activated.")]
		public string MachineId
		{
			get { return _machineId; }
			set { _machineId = value; }
		}

		/// <summary>
		/// Gets the id of this machine.
		/// </summary>
		public static string CurrentMachineId
		{
			get
			{
				using(SHA256 sha = SHA256.Create())
				{
					byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
					return BitConverter.ToString(hash, 0, 8).Replace("-", "");
				}
			}
		}

		/// <summary>
		/// Allows the license only on the activated machine.
		/// </summary>
		public override bool Validate(ExtendedLicense license)
		{
			return _machineId != null && _machineId.Length > 0 && _machineId == CurrentMachineId;
		}
	}
}
