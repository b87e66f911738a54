using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using System.Threading;

namespace Dalvato.Go.Business.Commands
{
	/// <summary>Rappresenta il comando eseguito su di un device.</summary>
	public sealed class DeviceCommandInstance
	{
		#region Variabili Private
		private readonly object					_asynchronousExecutionSynchronization	= new object();
		private readonly object					_synchronousExecutionSynchronization	= new object();
		private List<AbstractCommandArgument>					_arguments;
		private Dictionary<int, INetCommandOperationHandler>	_asynchronousExecution;
		#endregion

		#region Costruttori
		internal DeviceCommandInstance(IDaNetworkCommand networkCommand, IGeneralDevice device)
		{
			DataAcquisition	= networkCommand;
			Device			= device;
		}
		#endregion

		#region Eventi
		/// <summary>
		/// Evento segnalante che l'esecuzione di un comando è terminata o è fallita.
		/// </summary>
		/// <remarks>
		/// L'evento viene sollevato anche quando il comando viene eseguito in modalità sincrona,
		/// infatti è previsto che il comando possa in qualunque momento terminare, e quindi questo
		/// viene sollevato anche in caso di metodo sincrono (si noti però che il metodo sincrono non
		/// ritorna se non dopo che il comando stesso è terminato); la scelta è stata dovuta per permettere
		/// alla sottostante libreria di ritornare info riguardanti il comando sempre in modo asincrono,
		/// ed in questo modo non risulta necessario (nella realizzazione della libreria) duplicare il codice per
		/// la gestione della risposta al posto del management del sollevamento dell'evento.
		/// Chiaramente una ipotetica applicazione, può controllare se un dato comando sia segnalato dal
		/// flag "Executed" ; in caso di errore, chiaramente l'evento darà in output <see langword="true"/>.
		/// </remarks>
		public event EventHandler<NetworkCommandExecutionEventArgs> ExecutionCompleted;

		/// <summary>
		/// Verifica se il comando può essere eseguito in base al fatto che le operazioni
		/// sullo stesso device siano sicure.
		/// </summary>
		/// <param name="timeout">L'intervallo massimo in cui attendere l'esecuzione del comando.</param>
		public bool Execute(TimeSpan timeout)
		{
			// A single SynchronousExecution property is shared by the instance, so synchronous
			// runs on the same instance are serialized.
			lock (_synchronousExecutionSynchronization)
			{
				if (!CanExecute)
					return false;

				var errors = false;
				var executed = new AutoResetEvent(false);

				// The ticket counter is static, so every instance draws from the same sequence.
				SynchronousExecution		= DataAcquisition.GetNetworkCommandOperationHandler(NetworkCommandOperationTicket++);
				var arguments		= PrepareArgumentCollection();
				SynchronousExecution.OperationComplete += (sender, e) =>
				                  	{
				                  		// Only the handler currently stored for this synchronous
				                  		// run may signal. Once the property is cleared after the
				                  		// wait, a late completion does not match and is ignored.
				                  		if (!sender.Equals(SynchronousExecution))
				                  			return;

				                  		// This is written by the completion callback and read
				                  		// after WaitOne returns, where Set/WaitOne orders the two.
				                  		errors	= e.HasErrors;
				                  		executed.Set();
				                  	};

				SynchronousExecution.Execute(arguments);



                // WaitOne returns true only if the completion handler signalled before the
                // timeout. The result is true only when the command completed in time and reported
                // no errors. TotalMilliseconds must fit in an Int32, or Convert throws.
                var timedOut = executed.WaitOne(Convert.ToInt32(timeout.TotalMilliseconds), false);
				SynchronousExecution	= null;

				return timedOut && !errors;
			}
		}

		/// <summary>
		/// Imposta gli argomenti del comando
		/// </summary>
		/// <param name="arguments">La lista degli argomenti.</param>
		/// <param name="culture">La culture in base alla quale le stringhe sono state formattate.</param>
		public bool SetArguments(List<string> arguments, CultureInfo culture)
		{
			// Extra strings beyond the known arguments are ignored. Arguments with no matching
			// string keep their previous value.
			var count = Math.Min(arguments.Count, Arguments.Count);

			for (var i = 0; i < count; i++)
			{
				// This stops at the first parse failure, but arguments before it keep their new
				// values.
				if (!Arguments[i].SetValueToParse(arguments[i], culture))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Verifica se il comando può essere eseguito in base al fatto che le operazioni
		/// sullo stesso device siano sicure.
		/// </summary>
		public Int32? StartExecute()
		{
			if (!CanExecute)
				return null;

			var executor	= DataAcquisition.GetNetworkCommandOperationHandler(NetworkCommandOperationTicket++);
			var arguments	= PrepareArgumentCollection();

			lock (_asynchronousExecutionSynchronization)
			{
				// The handler is subscribed and the operation registered before Execute runs. A
				// completion that fires immediately then finds its entry and removes it.
				executor.OperationComplete += OperationHandler_OnOperationComplete;
				AsynchronousExecutedOperations.Add(executor.OperationID, executor);
			}

			executor.Execute(arguments);

			return executor.OperationID;
		}

		/// <summary>
		/// Notifica il chiamante riguardo allo stato di completamento del comando.
		/// </summary>
		/// <param name="operationId">L'handler dell'operazione.</param>
		/// <param name="hasErrors">
		/// Un flag che se asserito segnala l'avvenuta esecuzione del comando.
		/// </param>
		private void OnExecutionCompleted(int operationId, bool hasErrors)
		{
			ExecutionCompleted?.Invoke(this, new NetworkCommandExecutionEventArgs(operationId, hasErrors));
		}

		/// <summary>
		/// Gestisce l'evento di completamento di un comando.
		/// </summary>
		private void OperationHandler_OnOperationComplete(object sender, NetworkCommandExecutionEventArgs e)
		{
			// Subscribers are notified before the operation is dropped from the pending set.
			OnExecutionCompleted(e.OperationId, e.HasErrors);

			lock (_asynchronousExecutionSynchronization)
			{
				if (AsynchronousExecutedOperations.ContainsKey(e.OperationId))
				{
					AsynchronousExecutedOperations.Remove(e.OperationId);
				}
			}
		}

		public override string ToString()
		{
			return Id.ToString();
		}
		#endregion

		#region Parametri Pubblici
		internal List<AbstractCommandArgument> Arguments
		{
			get
			{
				// The list is built once per instance and reused, so values set through
				// SetArguments persist between executions.
				if (_arguments != null)
					return _arguments;

				//QUANDO SI USA L'ENUMERATIVO TIME SI USA L'ORA CORRENTE E NON L'ORA MINIMA
				//PER GARANTIRE CHE INVIANDO LO SCHEDULE AD UN DISPOSITIVO, QUESTO ACCETTI
				//CORRETTAMENTE LA DATA
				DateTime time = DateTime.Now;

				_arguments		= new List<AbstractCommandArgument>();
				foreach (var arg in DataAcquisition.GetCommandArgumentCollection().ArgumentList)
				{
					var representation = AbstractCommandArgument.Create(arg);

					// Arguments for which Create returns null are left out of the list.
					if (representation != null)
					{
						// TIME arguments start from the current time of the first access rather
						// than a minimum date.
						if (arg.ValueType == Constants.Enums.DataValueType.TIME)
						{
							if(representation as CommandArgument<DateTime>!=null)
							{
								(representation as CommandArgument<DateTime>).Value = time;
							}
						}

						_arguments.Add(representation);
					}
				}

				return _arguments;
			}
		}

		/// <summary>Abilita un comando all'eecuzione.</summary>
		/// <remarks>
		/// Il comando viene eseguito unicamente se tutti i parametri hanno un valore assegnato, impostalo
		/// con <see cref="SetArguments"/>,
		/// Inoltre il comando viene eseguito unicamente se il device non contiene operazioni insicure.
		/// </remarks>
		public bool CanExecute
		{
			get
			{
				// tutti gli argomenti devono avere un valore assegnato
				return Arguments.TrueForAll(x => x.HasValue) && !Device.AreOperationsUnsafe;
			}
		}

		public TranslatableDescription Description
		{
			get { return DataAcquisition.Description; }
		}

		/// <summary>Il device cui è associati il comando.</summary>
		public IGeneralDevice Device { get; }
		#endregion

		#region Proprietà private
		/// <summary>
		/// This is shared by all instances and increments on every synchronous or background start.
		/// </summary>
		private static int NetworkCommandOperationTicket { get; set; }

		/// <summary>
		/// Tutte le operazioni in corso di esecuzione.
		/// </summary>
		private Dictionary<int, INetCommandOperationHandler> AsynchronousExecutedOperations
		{
			get
			{
				// Lazy creation is under the same lock used when registering operations.
				lock (_asynchronousExecutionSynchronization)
				{
					if (_asynchronousExecution == null)
						_asynchronousExecution = new Dictionary<int, INetCommandOperationHandler>();
				}

				return _asynchronousExecution;
			}
		}

		private IDaNetworkCommand	DataAcquisition { get; }
		private ResourceId			Id { get { return DataAcquisition.ResourceId; } }
		private INetCommandOperationHandler SynchronousExecution { get; set; }
		#endregion

		#region Funzioni private
		/// <summary>
		/// Estrapola la lista degli argomenti alla stessa maniera del comando originario,
		/// aggiungendo loro il risultato impostato dal comando stesso.
		/// </summary>
		/// <remarks>
		/// Il comando può parssare i valori in ingresso; la collezione prepararata può contenere
		/// parametri diversi da quelli dell'origine in quanto questi ultimi possono essere selzionati
		/// con la funzion <see cref="SetArguments"/> oppure dagli ID
		/// che indicano le operazioni da svolgere.
		/// </remarks>
		private ICommandArgumentCollection PrepareArgumentCollection()
		{
			// Each call fetches a collection and fills every entry from the argument with the same
			// Id, converted through the entry's EmptyValue.
			var originalCollection = DataAcquisition.GetCommandArgumentCollection();

			foreach (var commandArg in originalCollection.ArgumentList)
			{
				var arg = commandArg;
				var argument = Arguments.Find(x => x.Id == arg.Id);
				if (argument == null)
					continue;
				var conversion = commandArg.EmptyValue;

				conversion.SetValue(argument.AsObject);
				originalCollection.SetValue(commandArg.Id, conversion);
			}

			return originalCollection;
		}
		#endregion
	}
}
