namespace Dalvato.Tools.ModbusTcpConfigurator
{
	/// <summary>
	/// Classe esportata dal secondo nodo dell'albero di navigazione. Viene usata come placeholder per tipologie appartenenti ad un altro specifico tipo (a M100 dynamic è necessario visualizzare i controlli in base al tipo reale partendo dai controlli che nascono dal device come M330).
	/// </summary>
	public class DummyContainer
    {
        /// <summary>
        /// The label is stored as given, with no check for null or empty.
        /// </summary>
        public DummyContainer(string baseLabel)
        {
			BaseLabel = baseLabel;
        }



        /// <summary>
        /// The setter stays public, so the label can change after construction.
        /// </summary>
        public string BaseLabel { get; set; }
    }
}
