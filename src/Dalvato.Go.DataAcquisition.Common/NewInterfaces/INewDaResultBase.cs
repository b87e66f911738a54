using System.Collections.Generic;

using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Represents the Base operation result of the DataAcquisition API.
	/// </summary>
	public interface INewDaResultBase : IResult
	{
		/// <summary>
		/// Gives more details on the global result of the operation.
		/// </summary>
		IEnumerable<NewDaAPIResultDetails> Details { get; }
	}
}
