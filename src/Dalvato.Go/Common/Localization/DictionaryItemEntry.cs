/*
 * Holds one text entry keyed in one of three ways: by module and numeric id, by namespace and key,
 * or by a key alone whose namespace is derived from it. Each factory sets every property for its
 * kind, and ToString joins the parts as id-or-namespace#key#text.
 */
using System;

namespace Dalvato.Go.Common.Localization
{
	public struct DictionaryItemEntry
	{
		public enum DictionaryItemType
		{
			ModuleAndKey,
			NamespaceAndKey,
			TextKeyOnly
		}

		public int? LabelId { get; private set; }
		public string LabelKey { get; private set; }
		public int? ModuleId { get; private set; }
		/// <summary>
		/// Namespace alone has a public setter, so it can be changed after creation.
		/// </summary>
		public string Namespace { get; set; }
		public string Text { get; private set; }
		public DictionaryItemType Type { get; private set; }

		public static DictionaryItemEntry NewModuleAndKey(int? moduleId, int labelId, string text)
		{
			return new DictionaryItemEntry
			{
				Namespace = null,
				ModuleId = moduleId,
				LabelId = labelId,
				LabelKey = null,
				Text = text,
				Type = DictionaryItemType.ModuleAndKey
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
				Type = DictionaryItemType.NamespaceAndKey
			};
		}

		public static DictionaryItemEntry NewTextKeyOnly(string labelKey, string text)
		{
			return new DictionaryItemEntry
			{
				Namespace = DictionaryNamespaces.ComputeNamespace(labelKey),
				ModuleId = null,
				LabelId = null,
				LabelKey = labelKey,
				Text = text,
				Type = DictionaryItemType.TextKeyOnly
			};
		}

		public override string ToString()
		{
			// E.g. NewModuleAndKey(3, 17, "X") gives "3#17#X" and NewTextKeyOnly("ALM00001", "X")
			// gives "alarms#ALM00001#X"; any missing part becomes "_".
			return (ModuleId.HasValue ? ModuleId.Value.ToString() : (Namespace ?? "_")) + "#" + (LabelKey ?? (LabelId.HasValue ? LabelId.ToString() : "_")) + "#" + Text;
		}
	}
}
