namespace System.Web.Script.Serialization
{
    using System;

    /// <summary>Resolves server-side types to named JavaScript types.</summary>
    internal class SimpleTypeResolver : JavaScriptTypeResolver
    {
        /// <summary>Resolves a type identifier into a type.</summary>
        /// <returns>A type.</returns>
        /// <param name="id">A type identifier that was transmitted in a JavaScript object graph.</param>
        public override Type ResolveType(string id)
        {
            // Type.GetType returns null instead of throwing when the name cannot be resolved.
            return Type.GetType(id);
        }

        /// <summary>Returns a string that identifies a type.</summary>
        /// <returns>A string that represents <paramref name="type" />.</returns>
        /// <param name="type">A type that appears in a JavaScript object graph.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///         <paramref name="type" /> is null.</exception>
        public override string ResolveTypeId(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            // The assembly-qualified name lets Type.GetType in ResolveType find types outside the
            // calling assembly and mscorlib.
            return type.AssemblyQualifiedName;
        }
    }
}
