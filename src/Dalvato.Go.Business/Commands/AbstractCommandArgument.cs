/*
 * Wraps a command argument from the data-acquisition layer and adds a parsed value to it. The
 * static Create factory maps the argument's DataValueType onto a CommandArgument<T> with string,
 * decimal, bool or DateTime as T. Callers then work through this base type: they parse text with
 * SetValueToParse, check HasValue and read the result as an object through AsObject. Id and
 * ValueType are read straight from the wrapped argument.
 */
using System.Globalization;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Commands
{
    public abstract class AbstractCommandArgument
    {
        internal static AbstractCommandArgument Create(ISingleCommandArgument dataAcquisition)
        {
            switch (dataAcquisition.ValueType)
            {
                case DataValueType.String:
                    return new CommandArgument<string>(dataAcquisition);

                case DataValueType.Number:
                    return new CommandArgument<decimal>(dataAcquisition);

                case DataValueType.Bit:
                    return new CommandArgument<bool>(dataAcquisition);

                case DataValueType.DateTime:
                    return new CommandArgument<System.DateTime>(dataAcquisition);

                // For a value type with no mapping, the code traces a warning naming the argument
                // and returns null, so callers of Create must handle a null result.
                default:
                    {
                        string message = string.Format("Unexpected enumeration case: {0}", dataAcquisition.ValueType);
                        Trace.Tracer.Trace(TraceLevel.Warning, typeof(AbstractCommandArgument), "Create", new object[] { dataAcquisition }, message);
                        new BusinessLayerException(message);
                        return null;
                    }
            }
        }


        protected AbstractCommandArgument(ISingleCommandArgument dataAcquisition)
        {
            DataAcquisition = dataAcquisition;
        }


        protected ISingleCommandArgument DataAcquisition { get; }
        /// <summary>
        /// Redundancy of DataAcquisition.Id for easier use.
        /// </summary>
        internal string Id
        {
            get { return DataAcquisition.Id; }
        }
        /// <summary>
        /// Redundancy of DataAcquisition.ValueType for easier use.
        /// </summary>
        public DataValueType ValueType
        {
            get { return DataAcquisition.ValueType; }
        }
        /// <summary>
        /// Set to true by CommandArgument&lt;T&gt; each time its Value is assigned, and it is never
        /// cleared here.
        /// </summary>
        internal bool HasValue { get; set; }


        public abstract bool SetValueToParse(string valueAsString, CultureInfo culture);


        public override string ToString()
        {
            return string.Format("{0} ({1})", Id, ValueType);
        }


        internal abstract object AsObject { get; }
    }
}
