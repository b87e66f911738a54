/*
 * Holds the subject common name, distinguished name and thumbprint expected of a code signer; only
 * CN has a default value.
 */
namespace Dalvato.Go.Main.CodeSignVerifier
{
    class ExpectedSigner
    {
        internal string CN = "Northwind Signing Corp";

        internal string DN;

        internal string Thumbprint;
    }
}
