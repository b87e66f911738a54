using System;

namespace Dalvato.Go.Common.UIData
{
	/// <summary>
	///     The core data of a UI data item: identifier, label, default value, type
	///     and the delegates used to validate and set the value
	/// </summary>
	internal sealed class UIDataCore
	{
		/// <summary>
		/// Only holds the parts; nothing is checked here, so a null validator is only caught later
		/// in UIDataItem.Set.
		/// </summary>
		public UIDataCore(string id, string label, RouterDataValidate validator, RouterDataSet set, string defaultValue, UIType type)
		{
			Id = id;
			Label = label;

			Validator = validator;
			Set = set;
			DefaultValue = defaultValue;
			Type = type;
		}

		#region Properties

		public string Id { get; private set; }
		public string Label { get; private set; }
		public RouterDataSet Set { get; private set; }
		public UIType Type { get; private set; }
		public RouterDataValidate Validator { get; private set; }

		#endregion

		#region Private

		/// <summary>
		/// Kept private and never read by any shown member, so it does not reach callers.
		/// </summary>
		private string DefaultValue { get; set; }

		#endregion
	}
}
