using System;
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	/// <summary>
	/// Classe astratta non-templatizzata base di LegacyConstructorProvider&lt;T&gt;. 
	/// Può identificare il tipo del costruttore legacy senza fissare il tipo.
	/// Questo è utile ove il tipo può assumere molte possibili casistiche.
	/// </summary>
	public abstract class LegacyConstructorProviderCore
	{
		/// <summary>
		/// Dato un object template, restituisce il nome del costruttore che presuppone
		/// essere un argomento templatizzato seguito da diversi argomenti.
		/// Dopo aver valorizzati gli argomenti, restituisce il costruttore valorizzato.
		/// Restituisce false se l'object template non è del tipo dichiarato.
		/// </summary>
		/// <param name="obj">An object that must implement IDriverCore and be accepted by MatchesType()</param>
		/// <param name="ctorSignature">The constructor signature</param>
		/// <param name="args">The constructor actual parameters (as key-value-pairs)</param>
		/// <returns>A value saying whether the object has been accepted. False if the object was not accepted.</returns>
		public abstract bool GetConstructor(object obj, out string ctorSignature, out List<Pair<string, object>> args);

		/// <summary>
		/// Restituisce gli oggetti template accettati dal costruttore del provider.
		/// </summary>
		public abstract Type Type { get; }

		/// <summary>
		/// Restituisce se il tipo di obj sia accettato dal provider.
		/// </summary>
		/// <param name="obj">An object that must implement IDriverCore</param>
		/// <returns>A value saying whether the object is accepted</returns>
		abstract protected bool SpecializedMatchesType(object obj);
		/// <summary>
		/// Non-generic base, so providers for different types can be held and matched together;
		/// MatchesType just forwards to the specialized check.
		/// </summary>
		protected LegacyConstructorProviderCore()
		{ }

		/// <summary>
		/// Restituisce se il tipo di obj sia accettato dal provider.
		/// </summary>
		/// <param name="obj">An object that must implement IDriverCore</param>
		/// <returns>A value saying whether the object is accepted</returns>
		public bool MatchesType(object obj)
		{
			return this.SpecializedMatchesType(obj);
		}
	}
}
