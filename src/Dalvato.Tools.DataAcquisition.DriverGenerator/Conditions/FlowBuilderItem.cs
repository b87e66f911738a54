/*
 * Immutable holder that pairs a begin string with a BlocksBuilder and a FlowFinalizer, all set
 * once by the constructor and exposed through private setters.
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions
{
	public class FlowBuilderItem
	{
	    public FlowBuilderItem(String begin, BlocksBuilder blocksBuilder, FlowFinalizer finalizer)
		{
			this.Begin = begin;
			this.BlocksBuilder = blocksBuilder;
			this.Finalizer = finalizer;
		}
		
		public String Begin { get; private set; }
		
		public BlocksBuilder BlocksBuilder { get; private set; }
		
		public FlowFinalizer Finalizer { get; private set; }
	}
}
