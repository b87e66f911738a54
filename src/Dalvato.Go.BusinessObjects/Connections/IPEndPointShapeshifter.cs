/*
 * Holds a port plus either an IP address or a domain name, and IsDomain tells which of the two is
 * set.
 */
namespace Dalvato.Go.BusinessObjects.Connections {
   using System.Net;
   using System;

   public class IPEndPointShapeshifter {
      public IPEndPointShapeshifter(IPAddress address, int port) {
         Address = address;
         Domain = null;
         Port = port;
      }

      public IPEndPointShapeshifter(string domainOrAddress, int port) {
         try {
            IPAddress ipAddress = IPAddress.Parse(domainOrAddress);
            this.Address = ipAddress;
            this.Domain = null;
         } catch(Exception) {
            this.Address = null;
            this.Domain = domainOrAddress;
         }

         this.Port = port;
      }

      public override string ToString() {
         // The domain form includes the port, but the address form prints the address alone.
         if(IsDomain == true) {
            return Domain + ":" + Port.ToString();
         } else {
            return Address.ToString();
         }
      }

      public string Domain { get; private set; }

      public IPAddress Address { get; private set; }

      public int Port { get; private set; }

      public bool IsDomain { get { return Domain != null; } }
   }
}
