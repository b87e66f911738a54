/*
 * A profile as shown in a drop-down list: the list key and text, plus its id, name, and HACCP and
 * read-only flags.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Profiles
{
	public class ProfileDto
	{
		public string SurrogateIdDropDownKey { get; set; }
		public string NameDropDownText { get; set; }
		public int SurrogateId { get; set; }
		public bool IsHaccp { get; set; }
		public string Name { get; set; }
		public bool IsReadOnly { get; set; }
	}
}
