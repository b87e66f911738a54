/*
 * Typed provider that turns an object of type T into a constructor signature and named argument
 * list through a ConstructorGetter<T> callback given at construction; objects that are not T are
 * rejected with false and null outputs.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class LegacyConstructorProvider< T > : LegacyConstructorProviderCore
		where T : class
	{
		#region Fields
		ConstructorGetter<T> _constructorGetter;
		#endregion

		#region Constructors
		public LegacyConstructorProvider(ConstructorGetter<T> constructorGetter)
		{
			this._constructorGetter = constructorGetter;
		}
		#endregion
		
		#region Overrides
		protected override bool SpecializedMatchesType(object obj)
		{
			T tobj = obj as T;

			return (tobj != null);
		}

		public override bool GetConstructor(object obj, out string ctorSignature, out List<Pair<string, object>> args)
		{
			T tobj = obj as T;
			if (tobj != null)
			{
				args = new List<Pair<string, object>>();
				// The callback receives the object already cast to T, fills the list allocated
				// here and sets the signature.
				this._constructorGetter(tobj, out ctorSignature, args);
				return true;
			}
			else
			{
				args = null;
				ctorSignature = null;
				return false;
			}
		}

		public override Type Type
		{
			get
			{
				return typeof(T);
			}
		}
		#endregion


	}
}
