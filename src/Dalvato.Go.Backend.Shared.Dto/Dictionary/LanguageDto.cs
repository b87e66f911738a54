namespace Dalvato.Go.Backend.Shared.Dto.Dictionary
{
    /// <summary>
    /// A language the dictionary offers: its id, culture code and name.
    /// </summary>
    public class LanguageDto
    {
        public int LanguageId { get; set; }
        public string CultureCode { get; set; }
        public string Name { get; set; }
    }
}
