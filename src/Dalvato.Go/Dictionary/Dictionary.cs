using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Dictionary
{
	/// <summary>
	/// Represents a specific language dictionary.
	/// </summary>
	public sealed class Dictionary
	{
		/// <summary>
		/// Keys follow the format produced by GenerateKey, and values are DictionaryItemEntry
		/// objects.
		/// </summary>
		public readonly Hashtable Labels;

		/// <summary>
		/// Initialize a specific language dictionary, taking its values
		/// from a specific configurator.
		/// <para/>
		/// Once instantiated through specific constructor (not this constructor),
		/// this class should not allow neither setting new labels, nor removing any labels.
		/// Values could be changed (if a culture is speciality of another one,
		/// values of its parent could be surrogated).
		/// </summary>
		/// <param name="cultureCode">Culture for which the dictionary must be initialized.</param>
		internal Dictionary(string cultureCode)
		{
			Labels = new Hashtable();

			// Get data from items provider
			IDictionaryItemsProvider itemsProvider = DictionaryItemsProviderFactory
				.GetDictionaryItemsProvider();

			List<DictionaryItemEntry> entries = null;
			// With ID-based keys, an unknown culture leaves entries null. The dictionary then
			// stays empty, with no namespaces.
			if (itemsProvider.DictionaryKeyType == DictionaryKeyTypeEnum.CultureCodeAsString)
			{
				entries = itemsProvider.GetStrings(cultureCode);
			}
			else
			{
				int? cultureLanguageId = null;
				if (Cultures.Instance.Exists(cultureCode))
				{
					cultureLanguageId = Cultures.Instance.Item(cultureCode).LanguageId;
				}
				if (cultureLanguageId != null)
				{
					entries = itemsProvider.GetStrings((Int32) cultureLanguageId);
				}
			}

			CreationDateTime = DateTime.Now;

			if (entries == null) return;
			// introduce all valid namespaces
			foreach (string ns in DictionaryNamespaces.GetAllNamespaces())
			{
				IntroduceNamespace(ns);
			}

			foreach (DictionaryItemEntry entry in entries)
			{
				if (entry.Type == DictionaryItemEntry.DictionaryItemType.NamespaceAndKey)
				{
					string ns = entry.Namespace;
					IntroduceNamespace(ns);
				}

				try
				{
					// A duplicate key throws, and the catch keeps the first entry. Later
					// duplicates are dropped silently.
					Labels.Add(GenerateKey(entry),entry);
				}
				catch (Exception)
				{
					continue;
				}
			}
		}

		#region Public Members

		/// <summary>
		/// It is the same of calling <c>Labels.Count</c>.
		/// This property is not redundant since the value of the member Labels should not be
		/// interrogated from outside the assembly (Dictionary class library), but the number
		/// of its labels must be known (i.e. to know if the dictionary has been populated).
		/// </summary>
		public Int32 ItemsCount
		{
			get { return Labels.Count; }
		}

		public IEnumerable<DictionaryItemEntry> GetEntries(string nameSpace)
		{
			return Labels.Values.OfType<DictionaryItemEntry>().Where(d => d.Namespace == nameSpace);
		}

		/// <summary>
		/// Gets the text associated with a specific label in the dictionary.
		/// The lookup is done on the basis of the label's key, intended as
		/// for the combination of moduleId and labelId.
		/// <para/>
		/// Since the <see cref="Dictionary"/> object is instantiated with every key
		/// formatted as a uppercase string (KEY_m_labelId), this method
		/// does not allow to find its localized string in the dictionary.
		/// </summary>
		/// <param name="moduleId">Module ID of the label to retrieve.</param>
		/// <param name="labelId">Label ID of the label to retrieve.</param>
		/// <returns>Label as a string.</returns>
		public String GetLabel(Int32 moduleId, Int32 labelId)
		{
			// An unknown label returns null from the Hashtable, and .Text then throws
			// NullReferenceException. Call LabelExists first.
			var label = (DictionaryItemEntry)Labels[Key(moduleId, labelId)];
			return label.Text;
		}

		/// <summary>
		/// Gets the text associated with a specific label in the dictionary.
		/// The lookup is done only on the basis of the Label Id.The Namespace is null
		/// <para/>
		/// Since the <see cref="Dictionary"/> object is instantiated with every key
		/// formatted as a uppercase string (KEY_N_labelId), this method
		/// does not allow to find its localized string in the dictionary.
		/// </summary>
		/// <param name="labelId">Label ID of the label to retrieve.</param>
		/// <returns>Label as a string.</returns>
		public String GetLabel(Int32 labelId)
		{
			var label = (DictionaryItemEntry)Labels[Key(null, labelId)];
			return label.Text;
		}

		/// <summary>
		/// Gets the text associated with a specific label in the dictionary.
		/// The lookup is done only on the basis of the labelKey. The Namespace is null
		/// <para/>
		/// Since the <see cref="Dictionary"/> object is instantiated with every key
		/// formatted as a uppercase string (KEY_N_labelKey), this method
		/// does not allow to find its localized string in the dictionary.
		/// </summary>
		/// <param name="labelKey">Label text key of the label to retrieve.</param>
		/// <returns>Label as a string.</returns>
		public String GetLabel(String labelKey)
		{
			var label = (DictionaryItemEntry)Labels[Key(labelKey)];
			return label.Text;
		}

		/// <summary>
		/// Gets the text associated with a specific label in the dictionary.
		/// The lookup is done only on the basis of the labelKey. The Namespace is null
		/// <para/>
		/// Since the <see cref="Dictionary"/> object is instantiated with every key
		/// formatted as a uppercase string (KEY_N_labelKey), this method
		/// does not allow to find its localized string in the dictionary.
		/// </summary>
		/// <param name="namespace">Namespace of the label to retrieve.</param>
		/// <param name="key">Label text key of the label to retrieve.</param>
		/// <returns>Label as a string.</returns>
		public String GetLabel(String @namespace, String key)
		{
			var label = (DictionaryItemEntry)Labels[Key(@namespace, key)];
			return label.Text;
		}

		/// <summary>
		/// Retrieves an enumerator on the preloaded existing namespaces.
		/// </summary>
		/// <returns>enumerates all valid namespaces.</returns>
		public IEnumerable<String> GetNamespaces()
		{
			return _namespaces;
		}

		/// <summary>
		/// Checks if a label exists in the dictionary.
		/// The lookup is done on the basis of the label's key, intended as
		/// for the combination of moduleId and labelId.
		/// <para/>
		/// Since the <see cref="Dictionary"/> object is instantiated with every key
		/// formatted as a uppercase string (KEY_m_labelId), this method
		/// does not allow to find its localized string in the dictionary.
		/// </summary>
		/// <param name="moduleId">Module ID of the label to retrieve.</param>
		/// <param name="labelId">Label ID of the label to retrieve.</param>
		/// <returns>True if the label exists in the dictionary; false otherwise.</returns>
		public Boolean LabelExists(Int32 moduleId, Int32 labelId)
		{
			return Labels.ContainsKey(Key(moduleId, labelId));
		}
		public Boolean LabelExists(Int32 labelId)
		{
			return Labels.ContainsKey(Key(null, labelId));
		}

		public Boolean LabelExists(String labelKey)
		{
			return Labels.ContainsKey(Key(labelKey));
		}

		public Boolean LabelExists(String @namespace, String key)
		{
			return Labels.ContainsKey(Key(@namespace, key));
		}

		#endregion

		private readonly List<string> _namespaces = new List<string>();

		internal DateTime CreationDateTime { get; }

		private String GenerateKey(DictionaryItemEntry entry)
		{
			switch (entry.Type)
			{
				case DictionaryItemEntry.DictionaryItemType.ModuleAndKey:
					if (!entry.ModuleId.HasValue)
					{
						// For example, module 3 and label 12 give "KEY_3_N12". With no module, the
						// result is "KEY_N12".
						return $"KEY_N{entry.LabelId}";
					}
					else
					{
						return $"KEY_{entry.ModuleId.Value}_N{entry.LabelId}";
					}
				case DictionaryItemEntry.DictionaryItemType.NamespaceAndKey:
					// A null namespace maps to "/". This makes it collide with TextKeyOnly keys
					// that use the same label key.
					return "KEY_" + (entry.Namespace ?? "/") + "_N" + entry.LabelKey;
				case DictionaryItemEntry.DictionaryItemType.TextKeyOnly:
					return "KEY_" + "/" + "_N" + entry.LabelKey;
			}

			throw new ArgumentOutOfRangeException(nameof(entry));
		}

		private void IntroduceNamespace(String ns)
		{
			if (ns != null && !_namespaces.Contains(ns))
			{
				_namespaces.Add(ns);
			}
		}
		
		#region Key Generators

		private String Key(Int32? moduleId, Int32 labelId)
		{
			// Lookup keys are built with the same generator as the stored keys, so the two stay
			// consistent. The empty text is not part of the key.
			return GenerateKey(DictionaryItemEntry.NewModuleAndKey(moduleId, labelId, ""));
		}

		private String Key(String labelKey)
		{
			return GenerateKey(DictionaryItemEntry.NewTextKeyOnly(labelKey, ""));
		}

		private String Key(String namespaceText, String labelKey)
		{
			return GenerateKey(DictionaryItemEntry.NewNamespaceAndKey(namespaceText, labelKey, ""));
		}

		#endregion
	}
}
