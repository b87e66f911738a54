using System.Collections.Generic;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
	/// <summary>
	/// Storage for generic settings, keyed by string. Writes can be paused and resumed around bulk
	/// operations.
	/// </summary>
	public interface IGenericSettingsPersister
	{
		/// <summary>
		/// /!\ Returns the attribute 'value' of matching entries.
		/// /!\ That means all that the result does NOT contain the 'id' in a neutral language, but the result that is expected by some setters.
		/// </summary>
		IDictionary<string, string> GetAllGenericSettings();

		/// <summary>
		/// Returns the setting if it is known
		/// otherwise return null
		/// </summary>
		/// <param name="key">Setting key</param>
		/// <returns>setting value</returns>
		string GetGenericSetting(string key);

		/// <summary>
		/// Reload all settings
		/// </summary>
		void Reload();

		/// <summary>
		/// Save the configuration to the permanent storage
		/// </summary>
		/// <param name="key">Setting key</param>
		/// <param name="value">New value</param>
		void SaveGenericSetting(string key, object value);

		/// <summary>
		/// Tells whether the storage is readonly
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Put all callers pending on SaveGenericSetting() to wait
		/// </summary>
		void PauseWritings();

		/// <summary>
		/// Resume all callers pending on SaveGenericSetting()
		/// </summary>
		void ResumeWritings();

		/// <summary>
		/// Write all down
		/// </summary>
		void SaveAll();
	}
}
