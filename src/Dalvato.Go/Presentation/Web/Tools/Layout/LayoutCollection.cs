using System;
using System.IO;
using System.Linq;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
	/// <summary>
	///     Singleton class that handles the collection of all defined layouts.
	/// </summary>
	/// <remarks>
	///     This class is lazy loaded.
	/// </remarks>
	public sealed class LayoutCollection : SynchronizedList<LayoutHandler>
	{
		private static MasterScheduledTask _checkUnusedLayouts;
		private static readonly object SynchInstance = new object();
		private static LayoutCollection _instance;

		/// <summary>
		///     Singleton instance getter.
		/// </summary>
		public static LayoutCollection Instance
		{
			get
			{
				// Taking the lock before checking the refresh flag means a pending refresh is
				// applied once and the flag cleared before any caller sees the list.
				lock (SynchInstance)
				{
					if (_instance != null)
					{
						if (TheSupervisor.Instance.RefreshLayout)
						{
							_instance.Reset();
							TheSupervisor.Instance.RefreshLayout = false;
						}
					}

					// The first call builds the collection, which loads every layout file through
					// the constructor's Reset.
					return _instance ?? (_instance = new LayoutCollection());
				}
			}
		}

		/// <summary>
		///     Checks wether or not a layout is part of the collection.
		/// </summary>
		/// <param name="name"> Name of searched layout. </param>
		/// <returns> <c> true </c> if layout is found; otherwise <c> false </c> . </returns>
		public bool Contains(string name)
		{
			return Get(name) != null;
		}

		/// <summary>
		///     Gets a layout from collection.
		/// </summary>
		/// <param name="name"> Name of searched layout. </param>
		/// <returns> Layout instance, or <c> null </c> if not found. </returns>
		public LayoutHandler Get(string name)
		{
			// An exact, case-sensitive match wins; only when none exists is a case-insensitive
			// match returned, so "Main" is preferred over "MAIN" when both are loaded.
			return this.FirstOrDefault(l => l.Name.Equals(name)) ??
			       this.FirstOrDefault(l => l.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		///     Gets a layout from collection.
		/// </summary>
		/// <param name="layoutId"> Id of searched layout. </param>
		/// <returns> Layout instance, or <c> null </c> if not found. </returns>
		public LayoutHandler Get(int layoutId)
		{
			return this.FirstOrDefault(l => l.Id == layoutId);
		}

		/// <summary>
		///     Rebuilds the all layout collection.
		/// </summary>
		public void Reset()
		{
			// The whole rebuild runs under the list lock so readers never see a half-cleared or
			// half-filled list.
			lock (_listSynchronization)
			{
				FileSystemHelper.EnsureExists(Paths.LayoutFolder);
				// disposes all layouts
				foreach (LayoutHandler layout in InternalList)
				{
					layout.Dispose();
				}

				Clear();

				// Ids restart at zero on every reset and only advance for files that load, so a
				// layout's id can change between resets.
				int newId = 0;
				foreach (string pathXml in Directory.GetFiles(Paths.LayoutFolder, "*.xml"))
				{
					var file = new FileInfo(pathXml);
					// The layout name is the file name without its extension, e.g. "Plant.xml"
					// gives "Plant".
					string name = file.Name.ChopRight(file.Extension.Length);

					Dalvato.Go.BusinessObjects.Xml.Layout layout;
					if (Dalvato.Go.BusinessObjects.Xml.Layout.LoadFromFile(pathXml, out layout))
					{
						LayoutHandler handler = LayoutHandler.Create(newId++, name, layout);
						// A file that loads but yields no handler is skipped without a trace
						// entry.
						if (handler != null)
						{
							Introduce(handler);
						}
					}
					else
					{
						Tracer.Trace(TraceLevel.Normal, "Layout named \"" + name + "\" has not been properly loaded.");
					}
				}
			}
		}

		private LayoutCollection()
		{
			Reset();
		}
	}
}
