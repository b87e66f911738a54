/*
 * Records when an item was last edited and saved, in UTC, and derives from the two times whether
 * an edit is still unsaved.
 */
using System;

namespace Dalvato.Go.Business.Lean
{
	public class EditingState
	{
		public DateTime? LastEdit { get; private set; }

		public string LastEditBy { get; set; }

		public DateTime? LastSave { get; set; }

		/// <summary>
		/// True only when an edit exists and either nothing has been saved or the last save is
		/// older than the last edit.
		/// </summary>
		public bool MustBeSaved
			=> LastEdit != null &&
				LastSave != null && LastSave < LastEdit ||
				LastSave == null && LastEdit != null;

		public void EditedAndSavedBy(string userId)
		{
			EditedBy(userId);
			// Copying LastEdit rather than reading the clock again makes both times equal, so
			// MustBeSaved turns false.
			LastSave = LastEdit;
		}

		public void EditedBy(string userId)
		{
			Stain();
			LastEditBy = userId;
		}

		public void Saved()
		{
			LastSave = DateTime.UtcNow;
		}

		public void Stain()
		{
			LastEdit = DateTime.UtcNow;
		}
	}
}
