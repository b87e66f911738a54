using System;
using System.Collections.Generic;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
	/// <summary>
	/// Defines a class used to puller datetransfert, this class is subclassed
	/// for datatransfer Client and Server modes.
	/// </summary>
	public abstract class AbstractDataPuller : IDataPuller
	{
		#region Protected member variables

		#endregion

		#region Private member variables
		/// <summary>
		/// Requests are handled in arrival order, one at a time, through IsThereARequest.
		/// </summary>
		private readonly Queue<PullerRequest> _requests;
		#endregion

		#region Protected methods
		protected AbstractDataPuller()
		{
			_requests = new Queue<PullerRequest>();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Indicates if the puller is initialized.
		/// </summary>
		public bool Initialized { get; set; }
		/// <summary>
		/// Gets the Current password.
		/// </summary>
		public string Password { get; protected set; }

		/// <summary>
		/// Indicates if the puller is ready.
		/// </summary>
		public bool Ready
		{
			get
			{
				// Ready only when initialized and no request is still waiting; a dequeued request
				// in progress no longer counts.
				return (_requests.Count == 0) && Initialized;
			}
		}

		/// <summary>
		/// Gets the Current User.
		/// </summary>
		public string User { get; protected set; }
		#endregion

		#region Public methods

		/// <summary>
		/// Send a request for the puller to send a configuration change.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void ConfigurationChange(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			// Every request method only queues; nothing is sent until the protocol state machine
			// dequeues it.
			_requests.Enqueue(new ConfigurationChangeRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to execute a command
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void ExecuteCommands(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new ExecuteCommandsRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Destroys puller:
		/// Terminates puller in client mode, and stops listening in server mode
		/// and kills pending receive thread,
		/// This function is called by the connection manager when hanging up.
		/// </summary>
		public abstract void Destroy();
		/// <summary>
		/// Send a request for the puller to send the configuration.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void GetConfiguration(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new ConfigurationRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to send the Historical Data.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void GetHistoricalData(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new HistoricalDataRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to send the Real Time Data.
		/// </summary>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void GetRealTimeData(bool zipReply, IDataTransferCollector collector)
		{
			// Real-time reads take no request text and no request zipping.
			_requests.Enqueue(new RealTimeDataRequest(zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to send the system information.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void GetSystemInfo(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new GetSystemInfoRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Determines whether there is a request (when any, it will be removed from the queue).
		/// </summary>
		/// <returns>Request or null.</returns>
		public PullerRequest IsThereARequest()
		{
			// Dequeues; returns null on an empty queue instead of throwing.
			return (_requests.Count > 0) ? _requests.Dequeue() : null;
		}

		/// <summary>
		/// Send a request for the puller to send a keep alive message.
		/// </summary>
		public void KeepAlive()
		{
			_requests.Enqueue(new KeepAliveRequest());
		}

		/// <summary>
		/// Send a request for the puller to send the parameters.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request should be zipped.</param>
		/// <param name="zipReply">Whether answer should be compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void ReadParameters(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new ReadParametersRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to send the variables.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void ReadValues(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new ReadValuesRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to set the Real Time configuration.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void SetRealTimeDataConfiguration(string request, bool zipRequest, IDataTransferCollector collector)
		{
			// No reply compression option is carried for this request.
			_requests.Enqueue(new SetRealTimeConfigurationRequest(request, zipRequest, collector));
		}

		/// <summary>
		/// Send a request for the puller to change the clock.
		/// </summary>
		/// <param name="time">Time object for the clock.</param>
		public void SetTime(DateTime time)
		{
			_requests.Enqueue(new ClockUpdateRequest(time));
		}

		/// <summary>
		/// Send a request for the puller to send the parameters.
		/// </summary>
		/// <param name="request">String of formated request.</param>
		/// <param name="zipRequest">True if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void WriteParameters(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new WriteParametersRequest(request, zipRequest, zipReply, collector));
		}

		/// <summary>
		/// Send a request for the puller to send the variables.
		/// </summary>
		/// <param name="request">A String with the formated request.</param>
		/// <param name="zipRequest">true if the request shall be zipped.</param>
		/// <param name="zipReply">Whether answer is compressed.</param>
		/// <param name="collector">Collector to object that is waiting for the reply.</param>
		public void WriteValues(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
		{
			_requests.Enqueue(new WriteValuesRequest(request, zipRequest, zipReply, collector));
		}
		#endregion
	}
}
