using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
	/// <summary>
	/// Interface that defines classes that can be localized
	/// </summary>
	public interface ITranslatable
	{
		/// <summary>
		/// Localizable description of this object.
		/// </summary>
		TranslatableDescription Description { get; }
	}
}
