/*
 * Runs data-acquisition requests through two watchdogged worker threads. Callers queue requests,
 * the execution thread drains the queue, initializes each non-null request and moves it into the
 * ongoing list, and the planning thread polls that list for replies, drops completed requests and
 * applies the replies outside the lock. The queue and the list are each shared across threads and
 * guarded by their own lock object. StartEngine stops the workers, and a helper thread waits for
 * both to acknowledge, discards stale work, clears the planner seed and restarts them while the
 * caller spins until the engine is enabled.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Dalvato.Go.Common.Watchdog;
	using Dalvato.Go.DataAcquisition.Common;
	using Requests;
	using Requests.Replies;


	public class RequestAndReplyEngine
	{
		private readonly NetworkInterface parentInterface;

		/// <summary>
		/// Requests whose replies are still being polled. On restart the list is replaced with the
		/// survivors while its lock is held.
		/// </summary>
		private List<DamRequest> ongoingReplies;

		private readonly WatchdoggedThread requestHandlerThread;

		/// <summary>
		/// Requests not yet initialized, kept in arrival order and guarded by
		/// pendingRequestQueueLock.
		/// </summary>
		private Queue<DamRequest> pendingRequestQueue;

		private readonly WatchdoggedThread replyHandlerThread;

		/// <summary>
		/// Set to true by the startup helper thread once the workers run again; StartEngine spins
		/// on it.
		/// </summary>
		private bool requestAndReplyEngineEnabled;

		/// <summary>
		/// When true, a restart keeps non-periodic requests instead of cleaning them up.
		/// </summary>
		private bool requestAndReplyEngineRequestsResourcesList;

		private Thread startupStopupManagerThread;


		internal AutoAcquisitionPlannerRequest AutoAcquisitionPlannerSeed { get; set; }

		internal bool HasAutoAcquisitionPlanner => AutoAcquisitionPlannerSeed != null;

		/// <summary>
		/// With no seed this yields uint.MaxValue (4294967295), the largest value a uint can hold.
		/// </summary>
		internal uint AutoAcquisitionPlannerPriority => AutoAcquisitionPlannerSeed?.AcquisitionDeviceConfigGlobalPeriodSeconds ?? uint.MaxValue;


		#region Objects locks for thread synchronization
		private readonly object ongoingRepliesListLock = new object();
		private readonly object pendingRequestQueueLock = new object();
		#endregion


		// ******************** constructor / destructor ********************
		public RequestAndReplyEngine(NetworkInterface parentInterface)
		{
			this.parentInterface = parentInterface;

			string parentInterfaceName = parentInterface?.Description ?? "Unknown";

			pendingRequestQueue = new Queue<DamRequest>();
			ongoingReplies = new List<DamRequest>();

			// Initialize execution thread
			//
			requestHandlerThread = new WatchdoggedThread(HandleRequests, "DAM R&R Engine - Execution" + parentInterfaceName);

			// Initialize reply thread
			//
			replyHandlerThread = new WatchdoggedThread(HandleReplies, "DAM R&R Engine - Planning " + parentInterfaceName);

			requestHandlerThread.SetIsBackground(true);
			replyHandlerThread.SetIsBackground(true);
		}


		internal void DisposeThreads()
		{
			this.requestHandlerThread.Dispose();
			this.replyHandlerThread.Dispose();
		}


		// ******************** methods ********************
		internal void AddActiveRequest(DamRequest request)
		{
			// This bypasses the pending queue: the request is marked non-periodic and initialized
			// on the caller's thread, so a restart with requestResourcesList true keeps it.
			request.RequestPeriodicData = false;
			request.InitializeEngineRequest();

			replyHandlerThread.Testament = "Processing single datapoint request -> " + request + " ...";
			lock (ongoingRepliesListLock)
			{
				this.ongoingReplies.Add(request);
			}
		}


		internal void EnqueueRequest(DamRequest request)
		{
			if (request == null)
			{
				EngineLog.AddMessage(EngineLogClass.Error, "Engine requested with null request");
				return;
			}

			// Queued requests are marked periodic, so every restart cleans them up.
			request.RequestPeriodicData = true;
			lock (this.pendingRequestQueueLock)
			{
				this.pendingRequestQueue.Enqueue(request);
			}
		}


		internal void StartEngine(bool requestResourcesList)
		{
			// The field is non-null only while another StartEngine call is still waiting, because
			// it is set back to null at the end.
			if (this.startupStopupManagerThread != null)
			{
				EngineLog.AddMessage(EngineLogClass.Warning, "Attempted to start DAM R&R Engine but it's already running");
				return;
			}

			// Stop threads in case they were not stopped
			this.StopThreadsSynchronous();

			this.requestAndReplyEngineRequestsResourcesList = requestResourcesList;
			// Reset before the helper starts, so the spin below waits for this restart and not an
			// earlier one.
			this.requestAndReplyEngineEnabled = false;

			this.startupStopupManagerThread = new Thread(ManageThreadsStartupStopUp);
			this.startupStopupManagerThread.Start();

			// Wait for startupStopupManagerThread to enable the engine
			while (this.requestAndReplyEngineEnabled == false)
			{
				Thread.Sleep(1);
			}

			this.startupStopupManagerThread = null;
		}


		private void ManageThreadsStartupStopUp()
		{
			// Wait for threads to be stopped
			while (!this.requestHandlerThread.StopExecutionAcknowledgement || !this.replyHandlerThread.StopExecutionAcknowledgement)
			{
				Thread.Sleep(1);
			}

			// Discard old requests
			lock (this.pendingRequestQueueLock)
			{
				// Periodic requests are always cleaned up, and non-periodic ones are kept only
				// when requestResourcesList was true. For example, StartEngine(false) from
				// PauseEngine cleans up everything.
				Queue<DamRequest> dequeuedRequests = new Queue<DamRequest>();
				while (this.pendingRequestQueue.Count > 0)
				{
					DamRequest request = this.pendingRequestQueue.Dequeue();

					if (request.RequestPeriodicData || this.requestAndReplyEngineRequestsResourcesList == false)
					{
						request.InitializeCleanup();
					}
					else
					{
						dequeuedRequests.Enqueue(request);
					}
				}

				this.pendingRequestQueue = dequeuedRequests;
			}

			// Discard old replies
			this.replyHandlerThread.Testament = "Discarding replies";
			lock (this.ongoingRepliesListLock)
			{
				List<DamRequest> dequeuedReplies = new List<DamRequest>();
				foreach (DamRequest request in this.ongoingReplies)
				{
					if (request.RequestPeriodicData || this.requestAndReplyEngineRequestsResourcesList == false)
					{
						request.InitializeCleanup();
					}
					else
					{
						dequeuedReplies.Add(request);
					}
				}

				this.ongoingReplies = dequeuedReplies;
			}

			// Clear up auto acquisition seed.
			this.AutoAcquisitionPlannerSeed = null;

			// Workers start only after cleanup, so they never see discarded entries.
			this.StartThreads();

			this.requestAndReplyEngineEnabled = true;
		}


		private int HandleReplies()
		{
			List<DamReply> appliableRepliesList = new List<DamReply>();
			this.replyHandlerThread.Testament = "Locking outstanding replies list";
			lock (this.ongoingRepliesListLock)
			{
				// Process all ongoing requests to extract replies out of them
				int requestIndex = 0;
				// An index loop is used because RemoveAt shifts later items down. With [A, B] and
				// A complete, A is removed, B moves to index 0 and is examined next without the
				// index advancing.
				while (requestIndex < ongoingReplies.Count)
				{
					DamRequest request = this.ongoingReplies[requestIndex];
					this.replyHandlerThread.Testament = "Extracting request -> " + request?.ToString();
					// Extract a reply from current request. The HandleReply method also call the release method if the execution of the request is done
					DamReply reply = request.HandleReply();

					// Reply can be null if no reply was received
					if (reply != null)
					{
						appliableRepliesList.Add(reply);

						if (reply.IsExecutionComplete)
						{
							// Remove the request since we don't need to keep it longer (we already release the DamRequest and retrieve the data by calling HandleReply)
							this.ongoingReplies.RemoveAt(requestIndex);
							continue;
						}
					}

					++requestIndex;
				}
			}

			// Apply all replies. We do it out of the list lock as some of those operations (Apply()) may require to lock the list when re-queueing a new reply
			foreach (DamReply reply in appliableRepliesList)
			{
				this.replyHandlerThread.Testament = "Applying reply -> " + reply?.ToString();
				reply.Apply();
			}

			// Both handlers return the same 100 ms constant.
			return RequestAndReplyEngine.ExecutionPeriodInMilliseconds;
		}


		private int HandleRequests()
		{
			while (true)
			{
				DamRequest request;
				lock (this.pendingRequestQueueLock)
				{
					// The queue lock is held only for the dequeue. Initialization therefore runs
					// without it, and EnqueueRequest is not blocked meanwhile.
					if (this.pendingRequestQueue.Count == 0)
					{
						break;
					}

					request = this.pendingRequestQueue.Dequeue();
				}

				if (request == null)
				{
					EngineLog.AddMessage(EngineLogClass.Error, "Attempting to handle a null request");
					continue;
				}

				// Initialize the request
				//
				request.InitializeEngineRequest();

				// Add request to the ongoingRequests for reply processing
				this.replyHandlerThread.Testament = "Locking outstanding replies list";
				lock (this.ongoingRepliesListLock)
				{
					this.ongoingReplies.Add(request);
				}
			}

			return RequestAndReplyEngine.ExecutionPeriodInMilliseconds;
		}


		private void StartThreads()
		{
			this.replyHandlerThread.Start();
			this.requestHandlerThread.Start();
		}


		/// <summary>
		/// Restarts the workers without the discarding that StartEngine performs.
		/// </summary>
		internal void Resume()
		{
			this.StartThreads();
		}


		internal void EnsureAutoAcquisitionPlanner()
		{
			if (this.HasAutoAcquisitionPlanner)
			{
				return;
			}

			// The seed is stored before enqueuing, so HasAutoAcquisitionPlanner is already true
			// and a second call returns early. Being periodic, the planner is cleaned up on the
			// next restart, which also clears the seed.
			AutoAcquisitionPlannerRequest plannerRequest = new AutoAcquisitionPlannerRequest(this.parentInterface, AutoAcquisitionPlannerDefaultId, AutoAcquisitionPlannerDefaultPeriodSeconds);
			this.AutoAcquisitionPlannerSeed = plannerRequest;
			this.EnqueueRequest(plannerRequest);
		}


		internal void PauseEngine()
		{
			// The restart with false cleans up all pending and ongoing work and the planner seed.
			// Stopping the workers afterwards leaves the engine idle until Resume or StartEngine
			// is called.
			this.StartEngine(false);
			this.StopThreadsSynchronous();
		}


		private void StopThreadsSynchronous()
		{
			// The reply thread is stopped first and the request thread second, mirroring
			// StartThreads, which starts the reply thread first.
			this.replyHandlerThread.Stop();
			this.requestHandlerThread.Stop();
		}


		private const int ExecutionPeriodInMilliseconds = 100;
		private const string ThreadExecutionName = "DAM R&R Engine - Execution";
		private const string ThreadPlanningName = "DAM R&R Engine - Planning ";
		private const uint AutoAcquisitionPlannerDefaultId = 0u;
		private const uint AutoAcquisitionPlannerDefaultPeriodSeconds = 0u;
	}
}
