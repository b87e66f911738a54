/*
 * Applies a UI configuration to a named field and exposes the affected routers as pairs of a
 * string and UIData.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.UIData;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
	public interface IRouterSettingsModifier
	{
		void Apply(string fieldName, UIData configuration);

		List<Pair<string, UIData>> AffectedRouters { get; }
	}
}
