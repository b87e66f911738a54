/*
 * Holds one localized text entry, keyed in one of three ways: by a numeric module and label pair,
 * by a namespace and string key, or by a key alone whose namespace is computed from it. Each
 * static factory fills only the fields its kind uses, sets the rest to null and records the kind
 * in Type. ToString joins the parts as left#right#text and puts "_" in place of a missing key
 * part.
 */
#region Using directives

using System;

#endregion

namespace Dalvato.Go.Common.Localization
{
	/// <summary>
	/// This structure has been created as a how to manage all dictionary item types.
	/// </summary>
	public struct DictionaryItemEntry
	{
		#region Public nested types

		public enum DictionaryItemType
		{
            /// <summary>
            /// a ModuleId (or "_") + "#" + LabelId + "#" + "Text"
            /// </summary>
            ModuleAndKey,      

            /// <summary>
            /// a Namespace + "#" + LabelKey + "#" + "Text"
            /// </summary>
            NamespaceAndKey,    
			
			/// <summary>
			/// a "_" + "#" + Key + "#" + "Text"
			/// </summary>
			TextKeyOnly,
		}

		#endregion

		#region Public properties

		public int? LabelId
		{
			get; private set;
		}

		public string LabelKey
		{
			get; private set;
		}

		public int? ModuleId
		{
            get; private set;
		}

		public string Namespace
		{
			// Unlike the other properties this setter is public, so the namespace can change after
			// creation; ToString reads it only when ModuleId is null.
			get; set;
		}

        public string Text
		{
			get; private set;
		}

        /// <summary>
        /// A default-constructed entry has every reference and nullable field null and Type equal
        /// to ModuleAndKey, the zero value, so its ToString yields "_#_#".
        /// </summary>
        public DictionaryItemType Type
		{
			get; private set;
        }		
		#endregion

        #region Public static functions

        /// <summary>
        /// moduleId may be null; ToString then falls back to Namespace, which is null here, so the
        /// left part becomes "_". For example, (null, 7, "Hi") renders as "_#7#Hi".
        /// </summary>
        public static DictionaryItemEntry NewModuleAndKey(int? moduleId, int labelId, string text)
        {
            return new DictionaryItemEntry
            {
                Namespace = null,
                ModuleId = moduleId,
                LabelId = labelId,
                LabelKey = null,
                Text = text,
                Type = DictionaryItemType.ModuleAndKey,
            };
        }
        
        public static DictionaryItemEntry NewNamespaceAndKey(string namespaceText, string labelKey, string text)
		{
			return new DictionaryItemEntry
            {
                Namespace = namespaceText,
                ModuleId = null,
                LabelId = null,
                LabelKey = labelKey,
                Text = text,
                Type = DictionaryItemType.NamespaceAndKey,
            };
        }

		/// <summary>
		/// The namespace is derived from the key itself, so ToString shows the computed namespace
		/// on the left, or "_" if the computation yields null.
		/// </summary>
		public static DictionaryItemEntry NewTextKeyOnly(string labelKey, string text)
		{
			return new DictionaryItemEntry
			{
				Namespace = DictionaryNamespaces.ComputeNamespace(labelKey),
				ModuleId = null,
				LabelId = null,
				LabelKey = labelKey,
				Text = text,
				Type = DictionaryItemType.TextKeyOnly,
			};
		}

        #endregion

        #region Public member functions

        public override string ToString()
        {
            // Left part precedence is ModuleId, then Namespace, then "_". For example, ModuleId 3
            // gives "3" even if a Namespace was set later.
            string leftPart = this.ModuleId?.ToString() ?? this.Namespace ?? "_";
            // LabelKey wins over LabelId, so NewNamespaceAndKey("ns", "key", "Text") renders as
            // "ns#key#Text".
            string rightPart = this.LabelKey ?? this.LabelId?.ToString() ?? "_";
            return leftPart + "#" + rightPart + "#" + this.Text;
        }
        #endregion
    }
}
