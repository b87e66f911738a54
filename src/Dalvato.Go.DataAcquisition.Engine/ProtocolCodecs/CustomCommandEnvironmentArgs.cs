/*
 * Per-command context handed to every brick. It holds the network coordinates that address bricks
 * read, a write flag fixed at construction, and a Data buffer that CpbDataExtraction reads when
 * building frames and fills when checking replies.
 */
namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public class CustomCommandEnvironmentArgs
    {
        private NetworkCoordinates _networkCoordinates;
        private bool _isWriteCommand;
        private byte[] _data;

        public CustomCommandEnvironmentArgs(NetworkCoordinates netCoords, bool isWrite)
        {
            this.NetworkCoordinates = netCoords;
            IsWriteCommand = isWrite;
        }

        public NetworkCoordinates NetworkCoordinates { get { return _networkCoordinates;  } set { _networkCoordinates = value; } }

        public bool IsWriteCommand { get { return _isWriteCommand; } private set { _isWriteCommand = value; } }

        /// <summary>
        /// While this is null, data extraction bricks fail in both directions.
        /// </summary>
        public byte[] Data { get { return _data; } set { _data = value; } }
    }
}
