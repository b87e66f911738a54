using System.Collections.Generic;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Describes a function a modem can perform.
    /// </summary>
    public class ATModemFunction
    {
        //
        // Properties.
        //

        /// <summary>
        /// Function name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Steps sequence.
        /// </summary>
        public List<ATModemStep> Sequence
        {
            get;
            set;
        }

        //
        // Method overrides.
        //
        public override string ToString()
        {
            // The name stands in for the function when it is shown or traced.
            return Name;
        }
    }
}
