namespace Dalvato.Go.BusinessObjects.RVD
{
	/// <summary>
	/// The remote display's background image, its timings and its position.
	/// </summary>
	public class GeneralInfoRVD
	{
		public string bitmap { get; set; }

		public string emptyimageurl { get; set; }

		public int blink { get; set; }

		public int keypress { get; set; }

		public int offset_x { get; set; }

		public int offset_y { get; set; }

		public int x { get; set; }

		public int y { get; set; }
	}
}
