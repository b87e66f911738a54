using System;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.DataAcquisition.Engine
{
	/// <summary>
	/// Funzioni di utilità per risolvere velocemente
	/// problemi legati a DataAcquisitionModule.
	/// </summary>
	public static class DataAcquisitionModuleOfflineUtils
	{
		/// <summary>
		/// Ritorna la lista dei drivers caricati in memoria.
		/// </summary>
		/// <param name="excludeAlgorithms">Specificare true se si vuole escludere <see cref="CompletionAlgorithm">gli algoritmi</see>, false altrimenti.</param>
		/// <returns>la lista dei drivers caricati in memoria</returns>
		public static List<Driver> GetDrivers(bool excludeAlgorithms)
		{
			List<Driver> driversList = new List<Driver>();

			// The cast throws if the registered module is not a DataAcquisitionModule; unlike
			// GetDriver, this method does not catch it.
			DataAcquisitionModule module = (DataAcquisitionModule)TheOneAndOnlyDam.DataAcquisitionModule;
			DriverKeeper driverKeeper = module.DriverKeeper;

			if (excludeAlgorithms)
			{
				// ToList builds a new list, so the filtered result is separate from the keeper's
				// DriversList.
				driversList = driverKeeper.DriversList.Where(d => !driverKeeper.IsAlgorithm(d)).ToList();
			}
			else
			{
				// Without filtering, the keeper's DriversList object itself is handed to the
				// caller.
				driversList = driverKeeper.DriversList;
			}

			return driversList;
		}

		/// <summary>
		/// Ritorna il driver indicato.
		/// Se l'operazione fallisce, in output viene passato null.
		/// </summary>
		/// <param name="driverOriginalFileName">Nome originale del file del driver.</param>
		/// <returns>il driver richiesto</returns>
		public static Driver GetDriver(string driverOriginalFileName)
		{
			DataAcquisitionModule module = (DataAcquisitionModule)TheOneAndOnlyDam.DataAcquisitionModule;
			Driver foundedDriver = null;
			try
			{
				// Find returns null when no driver matches, so the next line throws and the catch
				// makes the method return null.
				foundedDriver = module.DriverKeeper.DriversList.Find(d => d.Anagraphics != null && d.Anagraphics.OriginalFilename == driverOriginalFileName);

				// If loading the acquisition body fails or throws, the driver found is still
				// returned, possibly without that part loaded.
				bool enrichmentSuccess = foundedDriver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
			}
			catch (Exception)
			{
			}
			return foundedDriver;
		}
	}
}
