/*
 * Declares the abstract contract for a custom converter: turning an object into a string-keyed
 * dictionary of values and back, for the types listed in SupportedTypes.
 */
namespace System.Web.Script.Serialization {
    using System.Collections;
    using System.Collections.Generic;
    
    public abstract class JavaScriptConverter {
        // Constructors
        protected JavaScriptConverter() {
        }
        // Methods
        public abstract object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer);
        public abstract IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer);
        
        // Properties
        public abstract IEnumerable<Type> SupportedTypes {get;}
    }
}
