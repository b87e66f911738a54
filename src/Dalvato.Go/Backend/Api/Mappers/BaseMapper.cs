/*
 * Provides a generic mapping skeleton. Map starts from PreProcess's output or a new TOut and takes
 * the first TSettings in the list, or a default one if there is none. It then calls the subclass's
 * OnMap and finally lets PostProcess adjust the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Backend.Api.Mappers
{
    public class BaseMapper<TIn, TOut, TSettings> where TOut : new() where TSettings : MapperSettings, new()
    {
        public TOut Map(TIn input, List<MapperSettings> settingsList = null)
        {
            var preDto = default(TOut);

            if (PreProcess != null)
            {
                preDto = PreProcess(input);
            }
            else
            {
                preDto = new TOut();
            }

            TSettings settings = null;
            if (settingsList != null)
            {
                settings = settingsList.OfType<TSettings>().FirstOrDefault();
            }

            if (settings == null)
            {
                settings = new TSettings();
            }

            // The full settingsList is passed on as well, so nested mappers can find their own
            // settings type in it.
            var result = OnMap(input, preDto, settings, settingsList);

            PostProcess?.Invoke(input, result);

            return result;
        }

        public Action<TIn, TOut> PostProcess { get; set; }
        public Func<TIn, TOut> PreProcess { get; set; }

        protected virtual TOut OnMap(TIn input, TOut initialDto, TSettings settings, List<MapperSettings> settingsList)
        {
            return new TOut();
        }
    }
}
