/*
 * Holds persistence constants: an unassigned id of zero, dashed version strings in two lengths,
 * and a starting database Version.
 */
using System;

namespace Dalvato.Go.Constants
{
    public static class PersistenceConstants
    {
        public const int UNASSIGNED_PERSISTENCE_ID = 0;
        public static readonly string NO_DATABASE_VERSION_STRING_BUILD = "-.-.-.-";
        public static readonly string NO_DATABASE_VERSION_STRING_MINOR = "-.-.-";
        public static readonly Version STARTING_DATABASE_VERSION = new Version(0, 9, 1, 0);
    }
}
