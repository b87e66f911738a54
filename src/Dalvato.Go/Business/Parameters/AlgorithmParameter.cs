/*
 * Empty class whose only member is a nested enum of three filter kinds.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Parameters
{
	public class AlgorithmParameter
	{
		public enum AlgorithmFilterType
		{
			Device,
			SubsidiaryInput,
			SubsidiaryOutput
		}
	}
}
