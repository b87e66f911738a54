using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
	/// <summary>
	/// Represents a culture supported by the system.
	/// </summary>
	public sealed class Culture
	{
		/// <summary>
		/// This constructor is not visible from outside of assembly (since it's internal)
		/// and must be used only by CultureCollection in order to make possible
		/// its methods to call configurator factories.
		/// </summary>
		/// <param name="cultureCode">Culture ISO string.</param>
		/// <param name="languageId">Distinctive database ID of culture.</param>
		internal Culture(string cultureCode, int languageId)
		{
			// A whitespace-only culture code counts as empty.
			if (cultureCode == null || cultureCode.Trim() == string.Empty)
			{
				var ex = new ArgumentNullException("cultureCode", "A null or empty culture code string was provided.");
				Tracer.Trace(TraceLevel.Error, this, "Culture(String cultureCode, Int32 languageID)", new object[] { cultureCode, languageId }, "A null or empty culture code string was provided.", ex);
				throw ex;
			}
			// Language IDs must be 1 or greater.
			if (languageId < 1)
			{
				var ex = new ArgumentException("A non-positive language ID was provided.", "languageId");
				Tracer.Trace(TraceLevel.Error, this, "Culture(String cultureCode, Int32 languageID)", new object[] { cultureCode, languageId }, "A non-positive language ID was provided.", ex);
				throw ex;
			}

			CultureCode = cultureCode;
			LanguageId = languageId;
		}

		public String CultureCode { get; private set; }

		public Int32 LanguageId { get; private set; }
	}
}
