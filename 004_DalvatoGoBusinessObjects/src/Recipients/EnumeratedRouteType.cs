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
		Other = 7
	}
}
