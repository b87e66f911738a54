namespace System.Web.Script.Serialization
{
    using System;

    /// <summary>Provides a base type for type resolvers used with the JavaScriptSerializer class.</summary>
    public abstract class JavaScriptTypeResolver
    {
        /// <summary>When overridden in a derived class, resolves a type identifier into a type that is available on the server.</summary>
        /// <returns>A server type that the resolver maps to <paramref name="id " />.</returns>
        /// <param name="id">A server type identifier.</param>
        public abstract Type ResolveType(string id);

        /// <summary>When overridden in a derived class, resolves a server type into an identifier that can be transmitted to the client.</summary>
        /// <returns>An identifier for <paramref name="type" /> that can be recognized by the resolver.</returns>
        /// <param name="type">The server type that the resolver resolves into an identifier.</param>
        public abstract string ResolveTypeId(Type type);
    }
}
