/*
 * Maps protocol values, kept as int keys, to codecs, and cascades the codec matching a given
 * codec's RoutingClass onto it.
 */
using Dalvato.Go.Constants.Enums;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class zCodecModifiers : Dictionary<int, CommandCodec>
    {
        public zCodecModifiers()
            : base()
        {
        }

        public void Add(NetworkProtocol protocol, CommandCodec codec)
        {
            // The int cast lets enum keys share the base dictionary; adding a protocol twice
            // throws, as Dictionary.Add does.
            Add((int)protocol, codec);
        }

        public bool ApplyModifier(CommandCodec codec)
        {
            // With no matching entry, the codec is left unchanged and false is returned.
            if (ContainsKey((int)codec.RoutingClass))
            {
                CommandCodec modCodec = this[(int)codec.RoutingClass];
                codec.AddCascadedCodec(modCodec);
                return true;
            }
            return false;
        }
    }
}
