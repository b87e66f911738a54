/*
 * A node in a tree of UI data items, each wrapping a UIDataCore and the parent object its setter
 * writes to. FindNode resolves a dotted path whose first segment must be this item's own Id, then
 * descends one child per segment. Validate runs only the core's validator. Set also runs it and,
 * when no error is reported, hands the converted value and the parent object to the core's Set
 * delegate.
 */
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.UIData
{
	/// <summary>
	///     Represents a single UI data item
	/// </summary>
	public sealed class UIDataItem : IUITypeable
	{
		#region Construction

		public UIDataItem(IUIable parentObject, string id, string label, RouterDataValidate validator, RouterDataSet set,
			string defaultValue, UIType type, UIDataItem[] children)
			: this(parentObject, new UIDataCore(id, label, validator, set, defaultValue, type))
		{
			Children = children;
		}

		#endregion

		#region Properties

		public UIDataItem[] Children
		{
			get
			{
				return _children;
			}

			private set
			{
				ValidateBrothers(value);
				_children = value;
			}
		}

		public string Id
		{
			get
			{
				return _core.Id;
			}
		}

		public UIType Type
		{
			get
			{
				return _core.Type;
			}
		}

		#endregion

		#region Public static methods

		/// <summary>
		/// Returns false at the first repeated Id; for example, ids "a", "b", "a" fail at the
		/// third. A null array counts as valid. A null element or null Id throws.
		/// </summary>
		internal static bool ValidateBrothers(UIDataItem[] brothers)
		{
			Dictionary<string, object> tempTest = new Dictionary<string, object>();
			if (brothers != null)
			{
				foreach (UIDataItem brother in brothers)
				{
					if (tempTest.ContainsKey(brother.Id))
					{
						return false;
					}
					tempTest.Add(brother.Id, null);
				}
			}
			return true;
		}

		#endregion

		#region Internal members

		private const char COORDS_SEPARATOR = '.';

		private UIDataItem[] _children;
		private readonly UIDataCore _core;
		private readonly IUIable _parentObject;

		internal string Label
		{
			get
			{
				return _core.Label;
			}
		}

		/// <summary>
		/// The path includes this item's Id. With root "net" and child "dns", "net.dns" returns the
		/// child, but "dns" alone returns null.
		/// </summary>
		internal UIDataItem FindNode(string nodeCoords)
		{
			string[] splittedPath = nodeCoords.Split(COORDS_SEPARATOR);
			return FindNode(splittedPath, 0);
		}

		internal ErrorCode Set(string value)
		{
			return Set(value, false);
		}

		internal ErrorCode Validate(string value)
		{
			return Set(value, true);
		}

		private UIDataItem(IUIable parentObject, UIDataCore core)
		{
			_parentObject = parentObject;
			_core = core;
		}

		/// <summary>
		/// level is post-incremented, so after matching this item it points at the next segment.
		/// That segment is matched against children, and when every segment has been consumed this
		/// item is the result.
		/// </summary>
		private UIDataItem FindNode(string[] path, int level)
		{
			if (path[level++] != Id)
			{
				return null;
			}

			if (level == path.Length)
			{
				return this;
			}

			UIDataItem child = ToChild(path[level]);
			if (child != null)
			{
				return child.FindNode(path, level);
			}

			return null;
		}

		private bool Is(string id)
		{
			return id == Id;
		}

		/// <summary>
		/// Three guards (null core, null validator, null result) each trace and return a generic
		/// error, in that order, before anything is applied.
		/// </summary>
		private ErrorCode Set(string value, bool validateOnly)
		{
			if (_core == null)
			{
				FileSystemHelper.PrimalTrace(String.Format("UIDataItem.Set(String value={0}, Boolean validateOnly={1}) " +
					"_core is null", value, validateOnly));
				return new ErrorCode(true, "An error occurred.");
			}
			if (_core.Validator == null)
			{
				FileSystemHelper.PrimalTrace(String.Format("UIDataItem.Set(String value={0}, Boolean validateOnly={1}) " +
					"_core.Validator is null (_core.Label = {2})", value, validateOnly, _core.Label));
				return new ErrorCode(true, "An error occurred.");
			}
			object convertedValue;
			var errorCode = _core.Validator(value, out convertedValue);

			if (errorCode == null)
			{
				FileSystemHelper.PrimalTrace(String.Format("UIDataItem.Set(String value={0}, Boolean validateOnly={1}) " +
					"errorCode is null (_core.Label = {2})", value, validateOnly, _core.Label));
				return new ErrorCode(true, "An error occurred.");
			}
			// The validator's own ErrorCode is returned unchanged. The value is applied only for
			// Set, never for Validate.
			if ((validateOnly == false) && (errorCode.IsError == false))
			{
				_core.Set(_parentObject, convertedValue);
			}

		    return errorCode;
		}

		/// <summary>
		/// Linear search that returns the first child with a matching Id, or null when there are no
		/// children.
		/// </summary>
		private UIDataItem ToChild(string childId)
		{
			if (_children == null)
			{
				return null;
			}

			foreach (UIDataItem child in _children)
			{
				if (child.Is(childId))
				{
					return child;
				}
			}

			return null;
		}

		#endregion
	}
}
