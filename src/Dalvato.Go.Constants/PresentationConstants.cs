/*
 * Holds two fully opaque colors, each built once from red, green and blue values with
 * Color.FromArgb.
 */
using System.Drawing;

namespace Dalvato.Go.Constants
{
    public static class PresentationConstants
    {
        public static readonly Color DalvatoColor = Color.FromArgb(241,  108, 015);
        public static readonly Color ZallanexElectricColor = Color.FromArgb(61, 204, 088);
    }
}
