using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace WixBundleMain.Devices
{
    public class Msi {

        [DllImport(@"msi.dll", EntryPoint = "MsiEnumRelatedProducts")]
        private static extern uint MsiEnumRelatedProducts(string upgradeCode, uint reserved, uint productIndex, StringBuilder productBuf);

        /// <summary>
        /// Gets the first product code with the matching upgradecode prodvided.
        /// </summary>
        /// <param name="upgradeCode">Upgradecode to locate product code for.</param>
        /// <returns>The first product code. Returns empty string otherwise.</returns>
        public static string GetFirstProductCode(string upgradeCode)
        {
            foreach (var prodCode in EnumerteProductCodes(upgradeCode))
            {
                return prodCode;
            }

            return string.Empty;
        }

        /// <summary>
        /// Locates all products codes with the specfied upgradecode.
        /// </summary>
        /// <param name="upgradeCode">Upgrade code to locate.</param>
        /// <returns>Returns all products codes with the upgradecode provided.</returns>
        public static IList<string> EnumerteProductCodes(string upgradeCode)
        {
            IList<string> productCodes = new List<string>();

            uint rc = 0;
            uint dwReserved = 0;
            uint dwIndex = 0;
            while (rc == 0) {

                // 39 characters fit a 38-character braced GUID product code plus its terminator.
                StringBuilder productBuf = new StringBuilder(39);
                // Any nonzero return, including the end-of-list code, stops the loop; errors and
                // the end of the list look the same to the caller.
                rc = MsiEnumRelatedProducts(upgradeCode, dwReserved, dwIndex, productBuf);
                dwIndex += 1;

                if ( rc == 0)
                    productCodes.Add(productBuf.ToString());
            }

            return productCodes;
        }
    }
}
