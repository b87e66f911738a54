/*
 * Holds router defaults: an address separator character, client id, email address and phone
 * number.
 */
using System;

namespace Dalvato.Go.Constants {
    public class RouterConstants {
        public RouterConstants() {
        }
        /// <summary>
        /// Built by a method call, so it must be static readonly rather than const.
        /// </summary>
        public static readonly char ADDRESS_SEPARATOR = Convert.ToChar(29);
        public const string DEFAULT_CLIENT_ID = "localhost.localdomain";
        public const string DEFAULT_EMAIL_ADDRESS = "change" + "@" + "email.address";
        public const string DEFAULT_PHONE_NUMBER = "+390000000";
    }
}
