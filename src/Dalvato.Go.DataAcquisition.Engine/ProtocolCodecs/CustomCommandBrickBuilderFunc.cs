namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Encapsulates the signature of the CustomCommandBrickBuilderFunc method
	/// </summary>
	public delegate bool CustomCommandBrickBuilderFunc(CustomPatternBrick brick, string test);
}
