namespace Dalvato.Go.BusinessObjects.Recipients
{
	public enum EnumeratedRouteType
	{
		/// <summary>
		/// The explicit values keep stored routes stable.
		/// </summary>
		Private = 0,
		Fax = 1,
		Sms = 2,
		Email = 3,
		Twin = 4,
		PhoneCall = 5,
		WebSMS = 6,
		Other = 7,
		// The names the business actions and alarm action types (030, 014) give the routes above:
		// the e-mail, the phone call, the SMS through the modem, the Televis (Twin) network.
		EMail = Email,
		Phone = PhoneCall,
		Call = PhoneCall,
		SmsViaModem = Sms,
		ModemPhone = Sms,
		Televis = Twin,
		// The plain send action, with no route of its own.
		None = 8
	}
}
