namespace Elrora.Licensing
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Makes a license a trial: it is valid from <see cref="Starts"/> until <see cref="Expires"/>.
	/// </summary>
	public class TrialLimit : Limit
	{
		string _message;
		string _purchaseUrl;
		bool _showReminder;
		string _infoUrl;
		DateTime _starts = DateTime.Now;
		DateTime _expires = DateTime.Now;
		string _userName;
		string _company;

		/// <summary>
		/// Creates a trial limit that starts and ends now.
		/// </summary>
		public TrialLimit()
		{
		}

		/// <summary>
		/// Creates a trial limit.
		/// </summary>
		public TrialLimit(string message, string purchaseUrl, bool showReminder, string infoUrl, DateTime starts, DateTime expires, string userName, string company)
		{
			_message = message;
			_purchaseUrl = purchaseUrl;
			_showReminder = showReminder;
			_infoUrl = infoUrl;
			_starts = starts;
			_expires = expires;
			_userName = userName;
			_company = company;
		}

		/// <summary>
		/// Gets or sets the message shown to the trial user.
		/// </summary>
		[Category("Trial"), Description("The message shown to the trial user.")]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		/// <summary>
		/// Gets or sets the address where the full version is bought.
		/// </summary>
		[Category("Trial"), Description("The address where the full version is bought.")]
		public string PurchaseUrl
		{
			get { return _purchaseUrl; }
			set { _purchaseUrl = value; }
		}

		/// <summary>
		/// Gets or sets whether the user is reminded that this is a trial.
		/// </summary>
		[Category("Trial"), Description("Whether the user is reminded that this is a trial.")]
		public bool ShowReminder
		{
			get { return _showReminder; }
			set { _showReminder = value; }
		}

		/// <summary>
		/// Gets or sets the address of more information about the product.
		/// </summary>
		[Category("Trial"), Description("The address of more information about the product.")]
		public string InfoUrl
		{
			get { return _infoUrl; }
			set { _infoUrl = value; }
		}

		/// <summary>
		/// Gets or sets when the trial starts.
		/// </summary>
		[Category("Trial"), Description("When the trial starts.")]
		public DateTime Starts
		{
			get { return _starts; }
			set { _starts = value; }
		}

		/// <summary>
		/// Gets or sets when the trial ends.
		/// </summary>
		[Category("Trial"), Description("When the trial ends.")]
		public DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}

		/// <summary>
		/// Gets or sets the name of the trial user.
		/// </summary>
		[Category("Trial"), Description("The name of the trial user.")]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		/// <summary>
		/// Gets or sets the trial user's company.
		/// </summary>
		[Category("Trial"), Description("The trial user's company.")]
		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		/// <summary>
		/// Allows the license between the start and the end of the trial.
		/// </summary>
		public override bool Validate(ExtendedLicense license)
		{
			DateTime now = DateTime.Now;
			return now >= _starts && now < _expires;
		}
	}
}
