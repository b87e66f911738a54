using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
	/// <summary>
	/// Represents the collection of all the cultures supported by the application.
	/// This is a singleton class, since CLR does not allow the collections not to provide
	/// <see cref="GetEnumerator"/> or an indexer. This forces to create its Items private,
	/// and not statically.
	/// </summary>
	internal sealed class Cultures : IEnumerable
	{
		/// <summary>
		/// The singleton is built once, on first use. Any configuration error thrown during that
		/// build surfaces as a TypeInitializationException.
		/// </summary>
		internal static readonly Cultures Instance = new Cultures();

		/// <summary>
		/// Checks if a specific culture code exists.
		/// </summary>
		/// <param name="cultureCode">Culture code to be checked for existence.</param>
		/// <returns>True, if the culture code FOR THE GIVEN LANGUAGE exists; false otherwise.</returns>
		internal bool Exists(string cultureCode)
		{
			if (cultureCode == null || cultureCode.Trim() == String.Empty)
				return false;
			// Lookups are trimmed and upper-cased, matching how the keys are stored at load.
			return _keysIndexes.ContainsKey(cultureCode.Trim().ToUpperInvariant());
		}

		/// <summary>
		/// Checks if a specific culture code exists.
		/// </summary>
		/// <param name="language">Language to check for existence.</param>
		/// <returns>True, if the language FOR THE GIVEN CULTURE exists; false otherwise.</returns>
		internal bool Exists(Language theLanguage)
		{
			return theLanguage != null && _languageIdIndexes.ContainsKey(theLanguage.LanguageId);
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Gets a specific <see cref="Culture"/> on the basis of its code.
		/// </summary>
		/// <param name="cultureCode">Culture code to get.</param>
		/// <returns>A <see cref="Culture"/> object.</returns>
		internal Culture Item(string cultureCode)
		{
			if (cultureCode == null || cultureCode.Trim() == string.Empty)
			{
				const string MESSAGE = "A null or empty culture code string was provided.";
				var ex = new ArgumentNullException("cultureCode", MESSAGE);
				Tracer.Trace(TraceLevel.Error, this, "Item", new object[] { cultureCode }, MESSAGE, ex);
				throw ex;
			}
			// Hashtable returns null for a missing key, which is turned into
			// ArgumentOutOfRangeException here.
			var ret = _keysIndexes[cultureCode.Trim().ToUpperInvariant()];
			if (ret == null)
				throw new ArgumentOutOfRangeException();
			return Items[(Int32)ret];
		}

		/// <summary>
		/// Gets a specific <see cref="Culture"/> on the basis of the <see cref="Language"/>
		/// it contains.
		/// </summary>
		/// <param name="language">Language of the culture to get.</param>
		/// <returns>A <see cref="Culture"/> object.</returns>
		internal Culture Item(Language language)
		{
			if (language == null)
				throw new ArgumentNullException("language");
			var ret = _languageIdIndexes[language.LanguageId];
			if (ret == null)
				throw new ArgumentOutOfRangeException();
			return Items[(Int32)ret];
		}

		/// <summary>
		/// Returns weather a parent culture is available for a specific culture code.
		/// <para/>
		/// A "culture a" is a parent culture for a given "culture b" if:
		/// <ol>
		///		<li>the language of culture A is terminologically different from the language of culture b;</li>
		///		<li>the language of culture A is the general (not specialized) type of language of culture b,
		///			by linguistic standards.</li>
		/// </ol>
		/// This rule applies to linguistic standards, accepting comparison on strings composed by
		/// two uppercase letters as "general language" identifier.
		/// </summary>
		/// <param name="cultureCode">Code of culture which needs a parent culture.</param>
		/// <returns>True, if a parent culture exists; false, otherwise.</returns>
		internal bool ParentExists(string cultureCode)
		{
			if (cultureCode == null)
			{
				return false;
			}

			string parentCultureCode = GetParentCultureCode(cultureCode);
			if (parentCultureCode == null)
			{
				return false;
			}

			return _parentCultures.ContainsKey(parentCultureCode);
		}

		/// <summary>
		/// Returns weather a parent culture is available for a specific culture code.
		/// Returns the <see cref="Culture"/> related to the parent culture for a specific culture code.
		/// <para/>
		/// A "culture a" is a parent culture for a given "culture b" if:
		/// <ol>
		///		<li>the language of culture A is terminologically different from the language of culture b;</li>
		///		<li>the language of culture A is the general (not specialized) type of language of culture b,
		///			by linguistic standards.</li>
		/// </ol>
		/// This rule applies to linguistic standards, accepting comparison on strings composed by
		/// two uppercase letters as "general language" identifier.
		/// </summary>
		/// <param name="cultureCode">Code of culture which needs a parent culture.</param>
		/// <returns>A <see cref="Culture"/> object containing the parent culture; raises an exception
		/// if parent culture does not exist.</returns>
		internal Culture ParentItem(string cultureCode)
		{
			if (cultureCode == null || cultureCode.Trim() == string.Empty)
			{
				const string MESSAGE = "A null or empty culture code string was provided.";
				Tracer.Trace(TraceLevel.Error, this, "ParentItem(String)", new object[] { cultureCode }, MESSAGE);
				throw new ArgumentNullException("cultureCode", MESSAGE);
			}

			if (ParentExists(cultureCode))
			{
				// The stored value is the first configured culture that shares the two-letter
				// prefix. It can be the same culture as the one requested.
				string parentCultureCode = _parentCultures[GetParentCultureCode(cultureCode)].ToString();
				var ret = _keysIndexes[parentCultureCode.Trim().ToUpperInvariant()];
				if (ret != null)
				{
					return Items[(Int32)ret];
				}
			}

			string errorMessage = String.Format("Missing parent culture for culture '{0}'.", cultureCode);
			Tracer.Trace(TraceLevel.Error, this, "ParentItem(String)", new object[] { cultureCode }, errorMessage);
			throw new ArgumentOutOfRangeException("cultureCode", errorMessage);
		}

		/// <summary>
		/// Collection of <see cref="CultureElement"/>s, read from configuration.
		/// The setter must be used ONLY by this class' methods: code outside Cultures should
		/// not interact with Items.
		/// </summary>
		internal List<Culture> Items { get; private set; }

		private Hashtable _keysIndexes = null;
		private Hashtable _languageIdIndexes = null;
		private Hashtable _parentCultures = null;

		private static string GetParentCultureCode(string cultureCode)
		{
			// The length is checked after trimming, but Substring runs on the untrimmed string. So
			// " e" passes the check and returns " E".
			if (cultureCode.Trim().Length < 2)
			{
				return null;
			}

			// The parent culture code is the first language, i.e. the first one or two letters
			return cultureCode.ToUpperInvariant().Substring(0, 2);
		}

		private Cultures()
		{
			InitLocalCollection();
		}

		/// <summary>
		/// Initializes local collections. Called by constructor
		/// </summary>
		private void InitLocalCollection()
		{
			Items = new List<Culture>();
			_keysIndexes = new Hashtable();
			_languageIdIndexes = new Hashtable();
			_parentCultures = new Hashtable();

			List<CultureElement> cultures = DictionaryConfig.Instance.GetCulturesList();

			Tracer.Trace(TraceLevel.Verbose, this, "InitLocalCollection()", null,
				"Loaded cultures: " + String.Join(", ", cultures.Select(x => x.ToString()).ToArray()));

			// The list position is the value stored in both indexes. Items must stay in the same
			// order as the list.
			for (int i = 0; i < cultures.Count; i++)
			{
				CultureElement ce = cultures[i];
				Items.Add(new Culture(ce.CultureCode, ce.LanguageId));
				// A duplicate language ID or culture code throws from Hashtable.Add and aborts
				// initialization.
				_languageIdIndexes.Add(ce.LanguageId, i);
				_keysIndexes.Add(ce.CultureCode.ToUpperInvariant(), i);

				// The first culture with a given prefix wins. For example, with "it-IT" then
				// "it-CH" configured, parent "IT" maps to "it-IT".
				if (!_parentCultures.ContainsKey(GetParentCultureCode(ce.CultureCode)))
				{
					_parentCultures.Add(GetParentCultureCode(ce.CultureCode), ce.CultureCode);
				}
			}
		}

		private const string NullCultureMessage = "A null or empty culture code string was provided.";
	}
}
