/*
 * Holds a success flag plus detail records as one result type for both demand data acquisition and
 * device registration. All three constructors end in the params-array constructor, which copies
 * the details into a private list that Details exposes.
 */
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine
{
    internal class NewDaAPIResult : INewDaDemandDeviceDataAcquisitionResult, INewDaRegisterDeviceResult
    {
        #region Constructors

        /// <summary>
        /// Passing no details gives an empty list, while a null array makes AddRange throw.
        /// </summary>
        public NewDaAPIResult(bool success, params NewDaAPIResultDetails[] result)
        {
            InnerDetails = new List<NewDaAPIResultDetails>();
            InnerDetails.AddRange(result);
            Success = success;
        }

        public NewDaAPIResult(bool success, NewDaAPIResultDetails result)
           : this(success, new NewDaAPIResultDetails[] { result })
        {

        }

        /// <summary>
        /// The set is copied to an array first, so details keep the set's enumeration order and a
        /// null set throws.
        /// </summary>
        public NewDaAPIResult(bool success, HashSet<NewDaAPIResultDetails> result)
            : this(success, new List<NewDaAPIResultDetails>(result).ToArray())
        {

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the result details.
        /// </summary>
        /// <value>The details.</value>
        public IEnumerable<NewDaAPIResultDetails> Details
        {
            get
            {
                // Returns the backing list itself rather than a copy.
                return InnerDetails;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="NewDaAPIResult"/> is success.
        /// </summary>
        /// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
        public bool Success { get; private set; }

        private List<NewDaAPIResultDetails> InnerDetails { get; set; }

        #endregion Properties
    }
}
