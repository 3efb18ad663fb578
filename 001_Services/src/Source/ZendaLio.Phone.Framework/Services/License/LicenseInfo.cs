/*
 * Whether the app runs as a Marketplace trial, asked anew on each read.
 */
using Microsoft.Phone.Marketplace;

namespace ZendaLio.Framework.Services.License
{
    public static class LicenseInfo
    {
        public static bool IsTrial
        {
            get { return new LicenseInformation().IsTrial(); }
        }
    }
}
