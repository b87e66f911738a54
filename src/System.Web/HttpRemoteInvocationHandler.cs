/*
 * Dispatches requests to the RemoteInvocation subclasses found in the application's assembly,
 * keyed by their Key in lower case. The first request builds the maps: single-instance types are
 * created once and reused, and the other types are stored and instantiated again for each request.
 * One static lock covers map building, lookup and the invocation itself, so all requests through
 * this handler run one at a time, across all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace System.Web
{
	internal sealed class HttpRemoteInvocationHandler : IHttpHandler
	{
		private const string RemoteInvocationFileExtension = ".rix";

		private static readonly object MapSynch = new object();
		private Dictionary<string, RemoteInvocation> _instanceMap;
		private Dictionary<string, Type> _typeMap;

		public void ProcessRequest(HttpContext context)
		{
			Monitor.Enter(MapSynch);
			RemoteInvocation invocation = null;
			try
			{
			  if (_instanceMap == null) InitializeInvocationMap(context);
			  string assemblyQualifiedName = context.Request.SourceName;
			  // The .rix suffix is dropped and the name lowercased, so Orders.Status.rix is looked
			  // up as orders.status.
			  if (assemblyQualifiedName.EndsWith(RemoteInvocationFileExtension)) assemblyQualifiedName = StringHelper.ChopRight(assemblyQualifiedName, RemoteInvocationFileExtension.Length);
			  assemblyQualifiedName = assemblyQualifiedName.ToLowerInvariant();
			  if (_instanceMap == null || _typeMap == null)
				{
				  var exception = new ApplicationException("Remote invocation maps have not been initialized.");
				  Tracer.Trace((TraceScope)TraceLevel.Error, this, "ProcessRequest(HttpContext)", new object[] { context }, "Error while processing the request.", exception);
				  return;
				}
			  if (_instanceMap.ContainsKey(assemblyQualifiedName)) invocation = _instanceMap[assemblyQualifiedName];
			  if (invocation == null)
				{
				  if (_typeMap.ContainsKey(assemblyQualifiedName))
					{
					  Type type = _typeMap[assemblyQualifiedName];
					  invocation = ReflectionHelper.CreateInstance(type) as RemoteInvocation;
					}
				  else
					{
					  // A key that is in neither map throws; in Client.Run this reaches the
					  // general catch and is traced.
					  throw new KeyNotFoundException("No remote invocation exposes the '" + assemblyQualifiedName + "' key.");
					}
				}

			  invocation?.RequestProcessingTask(context);
			}
			finally
			{
			  Monitor.Exit(MapSynch);
			}
		}

		public bool IsReusable
		{
		  get { return true; }
		}

		private void InitializeInvocationMap(HttpContext context)
		{
			List<Type> remoteInvocationTypes = AssemblyHelper.GetSubtypesOf<RemoteInvocation>(context.Application.GetType().Assembly);
			_instanceMap = new Dictionary<string, RemoteInvocation>(remoteInvocationTypes.Count);
			_typeMap = new Dictionary<string, Type>(remoteInvocationTypes.Count);

			foreach (Type type in remoteInvocationTypes)
			{
			  // Each type is instantiated once here even when only its type is kept, because Key
			  // and IsSingleInstance are read from an instance.
			  var invocation = ReflectionHelper.CreateInstance(type) as RemoteInvocation;
			  if (invocation == null) continue;

			  // Keys must differ even when case is ignored, since Add throws on a duplicate
			  // lowercased key.
			  if (invocation.IsSingleInstance)
				_instanceMap.Add(invocation.Key.ToLowerInvariant(), invocation);
			  else
				_typeMap.Add(invocation.Key.ToLowerInvariant(), type);
			}
		}
	}
}
