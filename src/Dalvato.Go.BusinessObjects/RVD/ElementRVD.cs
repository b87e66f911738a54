namespace Dalvato.Go.BusinessObjects.RVD
{
	/// <summary>
	/// A display item of the remote display: its off and on images and its position.
	/// </summary>
	public class ElementRVD
	{
		public string bitmap_off { get; set; }

		public string bitmap_on { get; set; }

		public int x { get; set; }

		public int y { get; set; }
	}
}
