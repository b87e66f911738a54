/*
 * Declares an empty class, tagged with ArchiveType 0, that carries no data.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
	[ArchiveType(0U)]
	public class NullObject
	{
		public NullObject()
		{
		}
	}
}
