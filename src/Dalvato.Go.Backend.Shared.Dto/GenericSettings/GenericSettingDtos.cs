using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.GenericSettings
{
    /// <summary>
    /// What every generic setting carries to and from the settings pages: its translated title,
    /// whether a change needs a restart, and the validation messages of the last store.
    /// </summary>
    public abstract class GenericSettingDto<T>
    {
        public T Value { get; set; }

        public string TranslationEntryTranslated { get; set; }

        public bool NeedsReboot { get; set; }

        public List<string> ValidationErrorList { get; set; } = new List<string>();
    }

    /// <summary>
    /// A setting with optional limits, shown beside the input.
    /// </summary>
    public abstract class GenericSettingRangeDto<T> : GenericSettingDto<T>
    {
        public bool MinDefined { get; set; }

        public bool MaxDefined { get; set; }

        public T Minimum { get; set; }

        public T Maximum { get; set; }
    }

    public class GenericSettingStringDto : GenericSettingRangeDto<string>
    {
    }

    public class GenericSettingIntDto : GenericSettingRangeDto<int>
    {
    }

    /// <summary>
    /// The value is the time span's text, as typed and as shown.
    /// </summary>
    public class GenericSettingTimeSpanDto : GenericSettingRangeDto<string>
    {
    }

    public class GenericSettingBooleanDto : GenericSettingDto<bool>
    {
    }

    /// <summary>
    /// A setting chosen from a list: the items offered and the value chosen.
    /// </summary>
    public class GenericSettingDropDownDto : GenericSettingDto<string>
    {
        public List<GenericSettingDropDownItemDto> Items { get; set; } = new List<GenericSettingDropDownItemDto>();

        public string SelectedValue { get; set; }
    }

    public class GenericSettingDropDownItemDto
    {
        public string Value { get; set; }

        public string TranslatedText { get; set; }
    }
}
