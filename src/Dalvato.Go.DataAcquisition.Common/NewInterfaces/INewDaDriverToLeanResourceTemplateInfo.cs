using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
	/// <summary>
	/// Information about a resource.
	/// </summary>
	public interface INewDaDriverToLeanResourceTemplateInfo
	{
		/// <summary>
		/// Gets the ID.
		/// </summary>
		ResourceId Id { get; }

		/// <summary>
		/// Gets the unit codes.
		/// </summary>
		IEnumerable<string> UnitCodes { get; }

		/// <summary>
		/// Gets or sets the type of the resource.
		/// </summary>
		ResourceType ResourceType { get; set; }

		/// <summary>
		/// Gets or sets the category of the resource.
		/// </summary>
		ResourceCategory ResourceCategory { get; set; }

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		uint Index { get; set; }

		/// <summary>
		/// Gets or sets the existence (place holder).
		/// </summary>
		LeanPrecomputedExistence Existence { get; set; }
	}

	/// <summary>
	/// Existence (place holder).
	/// </summary>
	public enum LeanPrecomputedExistence
	{
		/// <summary>
		/// None (place holder).
		/// </summary>
		None,

		/// <summary>
		/// Existent (place holder).
		/// </summary>
		Existent,

		/// <summary>
		/// Hidden (place holder).
		/// </summary>
		Hidden,

		/// <summary>
		/// Unknown (place holder).
		/// </summary>
		Unknown,

		// The names the template extractor gives the same states.
		KnownExistent = Existent,
		KnownNonExistent = Hidden,
		DependsOn = Unknown,
		// The business templates' names: always there; put there by hand (nothing in the
		// acquisition gives it).
		Always = Existent,
		Manual = 4
	}
}
