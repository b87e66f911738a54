using System;

namespace Dalvato.Go.Dictionary
{
	/// <summary>
	/// Structure for configuration element of culture
	/// </summary>
	internal struct CultureElement
	{
		/// <summary>
		/// This is read from configuration and validated only when a Culture is built from it.
		/// </summary>
		public readonly String CultureCode;
		public readonly Int32 LanguageId;

		public CultureElement(String cultureCode, Int32 languageId)
		{
			CultureCode = cultureCode;
			LanguageId = languageId;
		}

		public override String ToString()
		{
			return CultureCode;
		}
	}
}
