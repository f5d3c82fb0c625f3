using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DbRepairLaunch
{
    internal static class Program
    {
        /// <summary>
        /// Writes the product code of the related product at lProductIndex into lpProductBuf. A
        /// return of 0 means a product was found at that index.
        /// </summary>
        [DllImport("msi.dll")]
        private static extern int MsiEnumRelatedProducts(
            string lpUpgradeCode,
            uint dwReserved,
            uint lProductIndex,
            [Out] StringBuilder lpProductBuf
        );

        [DllImport("msi.dll")]
        private static extern int MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref int len);

        [STAThread]
        private static void Main()
        {
            // DbRepair upgrade code.
            string upgradeCode = "{D8A1DC6C-8EDA-4135-8E82-6F4EEA116B2F}";
            // A product code is a 38-character braced GUID, so 39 leaves room for the terminating
            // null.
            StringBuilder productBuffer = new StringBuilder(39);
            uint productIndex = 0;
            // Walks indexes 0, 1, 2 and so on until the call fails. If no product's folder holds
            // the executable, Main ends without launching anything.
            while (MsiEnumRelatedProducts(upgradeCode, 0, productIndex, productBuffer) == 0)
            {
                // len is passed by reference and may be changed by the call, so it is reset for
                // each product.
                int len = 2048;
                StringBuilder location = new StringBuilder(len);
                if (MsiGetProductInfo(productBuffer.ToString(), "InstallLocation", location, ref len) == 0
                    && File.Exists(Path.Combine(location.ToString(), "DbRepair.exe"))
                )
                {
                    // Starts the executable without waiting for it to exit.
                    Process.Start(Path.Combine(location.ToString(), "DbRepair.exe"), "/forcerebuild");
                    return; // On relance le premier app installée (MSI)
                }
                productIndex++;
            }
        }
    }
}
