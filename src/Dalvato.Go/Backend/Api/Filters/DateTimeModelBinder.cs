/*
 * Model binder for DateTime that parses the bound string with DateTimeStyles.RoundtripKind, so a
 * trailing Z gives a UTC kind and an explicit offset is converted to local time; other model types
 * are declined by returning false.
 */
using System;
using System.Globalization;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;
using System.Web.Http.ValueProviders;

namespace Dalvato.Go.Backend.Api.Filters
{
    public class DateTimeModelBinder : IModelBinder
    {
        public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
        {
            if (bindingContext.ModelType != typeof(DateTime))
            {
                return false;
            }

            ValueProviderResult val = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            // Missing and unparsable values both become default(DateTime) and still return true,
            // so binding never reports an error for a bad date.
            if (val == null)
            {
                bindingContext.Model = new DateTime();
            }
            else
            {
                try
                {
                    bindingContext.Model = DateTime.Parse(val.AttemptedValue, null, DateTimeStyles.RoundtripKind);
                }
                catch (Exception)
                {
                    bindingContext.Model = new DateTime(); // default
                }
            }

            return true;
        }
    }
}
