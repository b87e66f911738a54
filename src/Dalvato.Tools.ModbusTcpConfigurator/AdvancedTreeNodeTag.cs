using Dalvato.Go.Business.Network.Descriptors;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
	/// <summary>
	/// Classe per l'informazione da esportare degli elementi del primo/secondo nodo dell'albero di navigazione del device.
	/// </summary>
	public class AdvancedTreeNodeTag
	{
		public DeviceDescriptor Device { get; set; }
		public InterfaceDescriptor Interface { get; set; }
		public object TelevisItem { get; set; }



		/// <summary>
		/// Nome alternativo o di default.	Può replicarsi per più device e su differenti interfacce.
		/// </summary>
		public string AliasOrName 
		{
			get {
				// Device is read before the type check, so a null Device throws even when the item
				// would return an empty name.
				var deviceAliasOrName = Device.AliasOrName;

				// Only commands, resources and parameters yield a name; a null or other item falls
				// through to an empty string.
				switch (TelevisItem)
				{
					case CommandDescriptor commandDescr:
						return deviceAliasOrName + " " + commandDescr.Name;

					case ResourceDescriptor resourceDescr:
						// Resources use their alias, while commands and parameters use their plain
						// name.
						return deviceAliasOrName + " " + resourceDescr.AliasOrName;

					case ParameterDescriptor parameterDescr:
						return deviceAliasOrName + " " + parameterDescr.Name;
				}

				return string.Empty;
			}
		}



		/// <summary>
		/// Identificativo univoco relativo ad ogni risorsa di quel device su quella determinata interfaccia.
		/// </summary>
		public string Id
		{
			get
			{
				switch (TelevisItem)
				{
					case CommandDescriptor commandDescr:
						return Helpers.BuildIdentification(Interface, Device, commandDescr.IdAsString);

					case ResourceDescriptor resourceDescr:
						return Helpers.BuildIdentification(Interface, Device, resourceDescr.IdAsString);

					case ParameterDescriptor parameterDescr:
						// Parameters are identified by their label, not by an IdAsString value
						// like commands and resources.
						return Helpers.BuildIdentification(Interface, Device, parameterDescr.Label);
				}

				// Unmatched items get an empty identifier, so several such tags share the same Id.
				return string.Empty;
			}
		}
	}
}
