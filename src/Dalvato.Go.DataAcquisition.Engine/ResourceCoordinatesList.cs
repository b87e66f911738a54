/*
 * Gives a list of resource coordinates its own named type, adding no members.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
	using System.Collections.Generic;

	using BusinessObjects.Ids;


	public class ResourceCoordinatesList : List<ResourceCoordinates>
	{
	}
}
