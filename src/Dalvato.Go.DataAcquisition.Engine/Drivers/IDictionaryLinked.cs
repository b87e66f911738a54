namespace Dalvato.Go.DataAcquisition.Engine.Drivers {
	/// <summary>
	/// Base interface for objects that have a flag to control whether they need
	/// their text Description to be linked with a localization dictionary
	/// </summary>
	public interface IDictionaryLinked {
		/// <summary>
		/// When true, the object's Description is not linked to a localization dictionary.
		/// </summary>
		bool SkipDictionaryLinking { get; }
	}
}
