using System;
using System.Diagnostics;
using System.Reflection;
using torneTec.SessionManager;
using torneTec.SessionManager.Interfaces;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Helper class to get application version from assembly
    /// </summary>
    public class Information
    {
        /// <summary>
        /// Method to get version of the application from the assembly.
        /// </summary>
        /// <returns>Version of the application.</returns>
        public static System.Version GetVersion()
        {
            System.Version version = null;
            try
            {
                version = new System.Version(FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(typeof(Information)).Location).ProductVersion);

                string versionString = version.ToString(2);
                if (version.Build > 0)
                {
                    versionString = version.ToString(3);
                }

                version = new System.Version(versionString);
            }
            catch (Exception)
            {
                // Any failure, including product version text that cannot be parsed, falls back to
                // the resource version.
                version = new Version(Properties.Resources.VERSION);
            }

            return version;
        }

        /// <summary>
        /// Returns the application version from the installation set.
        /// </summary>
        /// <returns>Application version.</returns>
        public static string GetVersionStringFromInstallationSet()
        {
            string rttVersion = Properties.Resources.VERSION;

            // Any session manager failure leaves the resource version in place.
            try
            {
                IProduct? product = GetProductInfoFromInstallationSets("RealTimeTesting");
                if ((product != null) && (!string.IsNullOrEmpty(product.Version)))
                {
                    rttVersion = product.Version;
                }
            }
            catch (Exception)
            {
                // nothing to be done here
            }

            return rttVersion;
        }

        /// <summary>
        /// Returns the placeholder for the release generation from the installation set.
        /// </summary>
        /// <returns>Application version.</returns>
        public static string GetReleaseStringFromInstallationSet()
        {
            // This fallback is used when no matching installation set is found, its release is
            // empty, or the lookup throws. It also ends up in the demos target path.
            string rttRelease = "0000-X";

            try
            {
                IInstallationSet? installationSet = GetInstallationSetInfoFromInstallationSets();
                if ((installationSet != null) && (!string.IsNullOrEmpty(installationSet.Release)))
                {
                    rttRelease = installationSet.Release;
                }
            }
            catch (Exception)
            {
                // nothing to be done here
            }

            return rttRelease;
        }

        /// <summary>
        /// Returns the Product instance with matching product name from the SessionManager 
        /// </summary>
        /// <returns>IProduct instance with matching productName or null if no appropriate IProduct exists</returns>
        private static IProduct? GetProductInfoFromInstallationSets(string productName)
        {
            var guid = Properties.Resources.IMPLEMENTATION_GUID_RELEASE_X64;
            var guidDebug = Properties.Resources.IMPLEMENTATION_GUID_DEBUG_X64;

            // Each call creates and initializes a fresh session manager, so these lookups are not
            // cached.
            ISessionManager sm = SessionManagerFactory.CreateInstance();
            sm.Initialize();
            foreach (IInstallationSet installationSet in sm.InstallationSets)
            {
                // The GUIDs are compared case-insensitively, and either the release or the debug
                // x64 set is accepted.
                if (guid.ToLower().CompareTo(installationSet.GUID.ToLower()) == 0 || guidDebug.ToLower().CompareTo(installationSet.GUID.ToLower()) == 0)
                {
                    foreach (IProduct product in installationSet.Products)
                    {
                        if (productName == product.UniqueName)
                        {
                            return product;
                        }
                    }

                    // Only the first matching set is searched. If the product is not in it, the
                    // result is null even when a later set contains the product.
                    break;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the InstallationSet from the SessionManager 
        /// </summary>
        /// <returns>InstallationSet instance</returns>
        private static IInstallationSet? GetInstallationSetInfoFromInstallationSets()
        {
            var guid = Properties.Resources.IMPLEMENTATION_GUID_RELEASE_X64;
            var guidDebug = Properties.Resources.IMPLEMENTATION_GUID_DEBUG_X64;

            ISessionManager sm = SessionManagerFactory.CreateInstance();
            sm.Initialize();
            foreach (IInstallationSet installationSet in sm.InstallationSets)
            {
                if (guid.ToLower().CompareTo(installationSet.GUID.ToLower()) == 0 || guidDebug.ToLower().CompareTo(installationSet.GUID.ToLower()) == 0)
                {
                    return installationSet;
                }
            }

            return null;
        }
    }
}
