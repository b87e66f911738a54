/*
 * Holds the outcome of a data acquisition call as a success flag plus a list of result details,
 * exposed through several result interfaces. Both other constructors chain into the params
 * constructor, which copies the details into a new list.
 */
namespace Conversion
{
    using System.Collections.Generic;
    using Dalvato.Go.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
internal class DataAcquisitionResult : IResult, INewDaDemandDeviceDataAcquisitionResult, INewDaRegisterDeviceResult, INewDaResultBase
{
    private bool success;

    public DataAcquisitionResult(bool success, params NewDaAPIResultDetails[] details)
    {
        InnerDetails = new List<NewDaAPIResultDetails>();
        // A null array makes AddRange throw ArgumentNullException; an empty one leaves the list
        // empty.
        InnerDetails.AddRange(details);
        Success = success;
    }
    public DataAcquisitionResult(bool success, NewDaAPIResultDetails details)
        : this(success, new NewDaAPIResultDetails[] { details }) { }

    /// <summary>
    /// Details keep the set's enumeration order, which HashSet does not define.
    /// </summary>
    public DataAcquisitionResult(bool success, HashSet<NewDaAPIResultDetails> details)
        : this(success, new List<NewDaAPIResultDetails>(details).ToArray()) { }

    // Properties *************************************************************
    public IEnumerable<NewDaAPIResultDetails> Details
    {
        get
        {
            return InnerDetails;
        }
    }

    public bool Success
    {
        get
        {
            return success;
        }

        private set
        {
            success = value;
        }
    }

    // Properties *************************************************************
    private List<NewDaAPIResultDetails> InnerDetails { get; set; }
}
}
