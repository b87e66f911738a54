using System;
using System.Linq;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;
using System.Web.Http.ValueProviders;

namespace Dalvato.Go.Backend.Api.Filters
{
    /// <summary>
    /// Binds an array parameter from one comma-delimited value ("a,b,c"), each item converted to
    /// the array's element type. A missing value binds nothing.
    /// </summary>
    public class CommaDelimitedArrayModelBinder : IModelBinder
    {
        public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
        {
            if (!bindingContext.ModelType.IsArray)
                return false;

            ValueProviderResult val = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (val?.AttemptedValue == null)
                return false;

            Type elementType = bindingContext.ModelType.GetElementType();
            object[] items = val.AttemptedValue
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => Convert.ChangeType(item.Trim(), elementType))
                .ToArray();
            Array array = Array.CreateInstance(elementType, items.Length);
            items.CopyTo(array, 0);
            bindingContext.Model = array;
            return true;
        }
    }
}
