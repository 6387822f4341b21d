namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Leaves the decision to a license server that counts concurrent users.
	/// This library holds no client for that server, so the limit refuses.
	/// </summary>
	public class LicenseServerLimit : Limit
	{
		string _url;
		int _users;

		/// <summary>
		/// Creates a license server limit.
		/// </summary>
		public LicenseServerLimit()
		{
		}

		/// <summary>
		/// Creates a license server limit with the server address and the number of concurrent users.
		/// </summary>
		public LicenseServerLimit(string url, int users)
		{
			_url = url;
			_users = users;
		}

		/// <summary>
		/// Gets or sets the address of the license server.
		/// </summary>
		[Category("Server"), Description("The address of the license server.")]
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		/// <summary>
		/// Gets or sets how many users may use the license at once.
		/// </summary>
		[Category("Server"), Description("How many users may use the license at once.")]
		public int Users
		{
			get { return _users; }
			set { _users = value; }
		}

		/// <summary>
		/// Refuses: only the license server can allow the license.
		/// </summary>
		public override bool Validate(ExtendedLicense license)
		{
			return false;
		}
	}
}
