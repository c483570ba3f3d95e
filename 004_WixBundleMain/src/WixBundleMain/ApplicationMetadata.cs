/*
 * Loads the bundle's bootstrapper application data XML into a document kept on the instance, then
 * looks up display names and integer size attributes for a package from it. Each lookup falls back
 * to the package id or 0 when the document, the element or the attribute is missing. ReadFile has
 * to run first; until it loads a document, every lookup returns its fallback. A separate static
 * routine finds an installed product from the engine's ProductUpgradeCode variable through MSI
 * enumeration and copies the parent of its uninstall-registry InstallLocation into the engine's
 * InstallFolder variable.
 */
namespace WixBundleMain {
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using WixBundleMain.Devices;

    public class ApplicationMetadata {
        // ====================================================================
        #region Fields
        private XmlDocument bootXmlFile;

        #endregion

        // ====================================================================
        #region Methods
        /// <summary>
        /// Gets the metadata file based on the installer name and places it in the bootXmlFile object.
        /// </summary>
        /// <param name="filePath">The path of the file to bootstrap.</param>
        public void ReadFile(string filePath){
            try {
                // A missing file leaves the field as it was, so a document loaded by an earlier
                // call stays in use, and a first call leaves it null.
                if(File.Exists(filePath) == false) {
                    return;
                }

                // The field is assigned before Load, so if Load throws on malformed XML the
                // instance keeps an empty document; lookups then find no element and return their
                // fallbacks.
                this.bootXmlFile = new XmlDocument();
                this.bootXmlFile.Load(filePath);
            }
            catch(Exception e) {
                // Load and I/O errors are shown in a modal error box and swallowed, so the caller
                // gets neither an exception nor a result to test.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Gets the display information from the metadata file based on the package id.
        /// </summary>
        /// <param name="packageId">The packageId to get the information from.</param>
        /// <returns>Returns the display name.</returns>
        public string GetDisplayName(string packageId) {
            // A missing document, a missing matching element, and a missing or empty DisplayName
            // attribute each return the package id unchanged.
            if(this.bootXmlFile == null) {
                return packageId;
            }

            // For packageId Core the query selects the first WixPackageProperties element whose
            // Package attribute equals 'Core' exactly.
            String pathToData = "/ns1:BootstrapperApplicationData/ns1:WixPackageProperties[@Package='" + packageId + "']";
            XmlNamespaceManager xNamespaces = new XmlNamespaceManager(this.bootXmlFile.NameTable);
            // The ns1 prefix has to be bound to the document's namespace URI; an XPath with an
            // unbound prefix throws instead of matching.
            xNamespaces.AddNamespace("ns1", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");

            XmlElement package = this.bootXmlFile.SelectSingleNode(pathToData, xNamespaces) as XmlElement;
            if(package == null) {
                return packageId;
            }

            if(package.HasAttribute("DisplayName")) {
                string displayName = package.Attributes["DisplayName"].Value;
                if(string.IsNullOrEmpty(displayName)) {
                    return packageId;
                }

                return displayName;
            }
            return packageId;
        }

        /// <summary>
        /// Gets the size information from the metadata file based on the package id.
        /// </summary>
        /// <param name="packageId">The packageId to get the information from.</param>
        /// <param name="attribute">The attribute to get the size from.</param>
        /// <returns>Returns the size of the package.</returns>
        public int GetPackageSize(string packageId, string attribute) {
            // This is the same lookup as GetDisplayName, but every miss returns 0, so a caller
            // cannot tell an absent package from a size of zero.
            if(this.bootXmlFile == null) {
                return 0;
            }

            String pathToData = "/ns1:BootstrapperApplicationData/ns1:WixPackageProperties[@Package='" + packageId + "']";
            XmlNamespaceManager xNamespaces = new XmlNamespaceManager(this.bootXmlFile.NameTable);
            xNamespaces.AddNamespace("ns1", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");
            XmlElement package = this.bootXmlFile.SelectSingleNode(pathToData, xNamespaces) as XmlElement;
            if(package == null) {
                return 0;
            }

            return GetXmlAttribute(package, attribute);
        }


        /// <summary>
        /// Needs the engine's ProductUpgradeCode string variable; without it, or with no related
        /// product installed, InstallFolder is left as it was.
        /// </summary>
        public static void LoadBundleProperties(Engine engine) {
            if (engine.StringVariables.Contains("ProductUpgradeCode") == false) {
                engine.Log(LogLevel.Verbose, "Cannot find the previous installation. No upgrade code exits. Using default installation values.");
                return;
            }

            string upgradecode = engine.StringVariables["ProductUpgradeCode"];
            string productCode = string.Empty;

            // The first code the enumeration returns is kept, and any further codes are only
            // logged.
            foreach (var prodCode in Msi.EnumerteProductCodes(upgradecode))
            {
                if (string.IsNullOrEmpty(productCode))
                {
                    productCode = prodCode;
                    engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Using the properties from Petrel with the product code '{0}' and the upgradecode '{1}'.", productCode, upgradecode));
                }
                else
                {
                    engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Found multiple products with the upgradecode '{0}'. Skipping product code '{1}'.", upgradecode, prodCode));
                }
            }

            if (string.IsNullOrEmpty(productCode)) {
                engine.Log(LogLevel.Verbose, string.Format(CultureInfo.CurrentCulture, "Could not find any installed product with the following upgradecode {0}. The Petrel.msi could have been removed manually. Using default installation values.", upgradecode));
                return;
            }
            var upgCode = productCode;

            // Braces are added only where missing, so ABCD and {ABCD both become {ABCD}, the form
            // used for product-code subkeys under Uninstall.
            if (upgCode.StartsWith("{", StringComparison.OrdinalIgnoreCase) == false) {
                upgCode = upgCode.Insert(0, "{");
            }
            if (upgCode.EndsWith("}", StringComparison.OrdinalIgnoreCase) == false) {
                upgCode += "}";
            }
            string installFolder = Registry.GetString(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + upgCode, "InstallLocation");
            if(string.IsNullOrEmpty(installFolder) == false) {
                // GetDirectoryName drops the last path segment: C:\Apps\Tool\ gives C:\Apps\Tool,
                // while C:\Apps\Tool gives C:\Apps.
                engine.StringVariables["InstallFolder"] = Path.GetDirectoryName(installFolder);
            }
        }

        /// <summary>
        /// Returns 0 for a null element, a missing attribute or text that int.TryParse rejects:
        /// 2048 gives 2048, while 12.5 or a value above int.MaxValue gives 0.
        /// </summary>
        private static int GetXmlAttribute(XmlElement package, string attributeName) {
            if (package == null) {
                return 0;
            }

            if (package.HasAttribute(attributeName)) {

                int size = 0;
                if (int.TryParse(package.Attributes[attributeName].Value, out size) == false) {
                    return 0;
                }

                return size;
            }
            return 0;
        }
        #endregion
    }
}
