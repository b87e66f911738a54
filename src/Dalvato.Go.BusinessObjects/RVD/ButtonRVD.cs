namespace Dalvato.Go.BusinessObjects.RVD
{
	/// <summary>
	/// A button of the remote display: its image, the function code it sends, its size and position.
	/// </summary>
	public class ButtonRVD
	{
		public string bitmap { get; set; }

		public int function { get; set; }

		public int h { get; set; }

		public int w { get; set; }

		public int x { get; set; }

		public int y { get; set; }
	}
}
