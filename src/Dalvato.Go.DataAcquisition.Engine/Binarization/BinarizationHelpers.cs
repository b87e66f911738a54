/*
 * Packs a type id and a property id into one key, and round-trips objects through
 * ObjectSerializer, which is also how BinaryClone gets its copies.
 */
using System;
using Conversion;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static class BinarizationHelpers
    {
        // Generate a key according to serialization requirements
        // Assumptions: prop ids do not exceed 4 digits
        public static uint ComputeMixedKey(uint typeId, uint propId)
        {
            // The type id fills the high 16 bits and the property id the low ones: type 9003 with
            // property 101 gives 9003 * 65536 + 101 = 590020709.
            return ((typeId << 16) + propId);
        }


        public static Object BinaryClone(Object obj)
        {
            byte[] dump = BinarySerialize(obj);
            return BinaryDeserialize(dump);
        }

        public static byte[] BinarySerialize(this Object obj)
        {
            ObjectSerializer serializer = new ObjectSerializer();
            serializer.WriteObject(obj);
            return serializer.Serialize();
        }

        public static Object BinaryDeserialize(byte[] binaryDump)
        {
            ObjectSerializer deserializer = new ObjectSerializer();
            deserializer.SetPayload(binaryDump);
            return deserializer.Deserialize(0);
        }
    }
}
