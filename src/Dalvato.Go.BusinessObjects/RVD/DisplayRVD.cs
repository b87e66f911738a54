using System.Collections.Generic;

namespace Dalvato.Go.BusinessObjects.RVD
{
	/// <summary>
	/// A device's remote display as the web emulator draws it (serialised to JSON as is): the general
	/// info, the buttons and the display items, keyed by their ids.
	/// </summary>
	public class DisplayRVD
	{
		public GeneralInfoRVD general { get; set; }

		public IDictionary<string, ButtonRVD> buttons { get; set; }

		public IDictionary<string, ElementRVD> display { get; set; }
	}
}
