using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using torneTec.Common.Configuration;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// This class is an adapter to read and write settings to the torneTec configuration file.
    /// </summary>
    public class ConfigurationAdapter
    {
        /// <summary>
        /// Checks the version of the disclaimer.
        /// </summary>
        /// <param name="version">The version of RTTM, which will be compared with the version, which is read from the configuration file</param>
        /// <returns>If the stored version could be read and matches the given version the return value is true; otherwise false.</returns>
        public static bool CheckDisclaimerAccept(Version version)
        {
            bool returnValue = true;
            string tempVersion;
            // A missing or empty stored Id reads as an empty text, which matches no version, and a
            // non-Base64 Id makes the read fail: either way the disclaimer counts as not accepted.
            returnValue = ReadCurrentRTTMInstallation(out tempVersion);
            if (returnValue)
            {
                if (!tempVersion.Equals(version.ToString()))
                {
                    returnValue =  false;                     
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Reads the recent file from the torneTec configuration file.
        /// </summary>
        /// <param name="Index">Index of the recent file (1-10).</param>
        /// <param name="recentFile">Populated recent file.</param>
        /// <param name="recentIgnoreMissingModule">value of recent-file-setting "ignore missing module".</param>
        /// <param name="recentSequenceChannel">value of recent-file-setting "sequence channel".</param>
        /// <param name="recentPriority">value of recent-file-setting "priority"</param>
        /// <param name="recentDescription">value of recent-file-setting "description"</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadRecentFile(int Index, out string recentFile, out bool recentIgnoreMissingModule, out string recentSequenceChannel,
            out int recentPriority, out string recentDescription)
        {
            bool returnValue = true;
            try
            {
                string ignoreMissingModule;
                ReadSettings readCfg = new ReadSettings();

                // create SubSectionName
                string subSectionName = @"RealTimeTestManager\RecentFiles\" + Index.ToString();

                recentFile = readCfg.ReadString(subSectionName, @"FileName", "");

                // Only the exact lowercase text "false" maps to false; any other stored text,
                // including "False" or an empty string, is read as true.
                ignoreMissingModule = readCfg.ReadString(subSectionName, @"IgnoreMissingModule", "false");
                // string to bool:
                if (ignoreMissingModule == "false")
                {
                    recentIgnoreMissingModule = false;
                }
                else
                {
                    recentIgnoreMissingModule = true;
                }

                recentSequenceChannel = readCfg.ReadString(subSectionName, @"SequenceChannel", "");

                // A missing priority defaults to 1, the same value the catch branch assigns on
                // failure.
                recentPriority = readCfg.ReadInt32(subSectionName, @"Priority", 1);

                recentDescription = readCfg.ReadString(subSectionName, @"Description", "");
            }
            catch (Exception)
            {
                // Every out parameter must be assigned on this path too; these are the same
                // defaults an empty section produces.
                returnValue = false;
                recentFile = "";
                recentIgnoreMissingModule = false;
                recentSequenceChannel = "";
                recentPriority = 1;
                recentDescription = "";
            }
            return returnValue;

        }

        /// <summary>
        /// Writes a recent file to the torneTec configuration file.
        /// </summary>
        /// <param name="Index">Index of the recent file (1-10).</param>
        /// <param name="recentFile">recent file to write.</param>
        /// <param name="recentIgnoreMissingModule">value of recent-file-setting "ignore missing module".</param>
        /// <param name="recentSequenceChannel">value of recent-file-setting "sequence channel".</param>
        /// <param name="recentPriority">value of recent-file-setting "priority"</param>
        /// <param name="recentDescription">value of recent-file-setting "description"</param>
        /// <returns>If write is succesfull return true; otherwise false.</returns>
        public static bool WriteRecentFile(int Index, string recentFile, bool recentIgnoreMissingModule, 
            string recentSequenceChannel, int recentPriority, string recentDescription)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();

                // create SubSectionName
                string subSectionName = @"RealTimeTestManager\RecentFiles\" + Index.ToString();

                // All values of the entry are staged before a single Save, so a failure before
                // Save writes nothing of this entry.
                writeCfg.WriteString(subSectionName, @"FileName", recentFile);

                // Writes the lowercase literals that ReadRecentFile compares against;
                // bool.ToString() would write "True"/"False" and read back as true for both.
                if (recentIgnoreMissingModule)
                {
                    writeCfg.WriteString(subSectionName, @"IgnoreMissingModule", "true");
                }
                else
                {
                    writeCfg.WriteString(subSectionName, @"IgnoreMissingModule", "false");
                }

                writeCfg.WriteString(subSectionName, @"SequenceChannel", recentSequenceChannel);

                writeCfg.WriteInt32(subSectionName, @"Priority", recentPriority);

                writeCfg.WriteString(subSectionName, @"Description", recentDescription);

                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the current installed rttm version from the torneTec configuration file.
        /// </summary>
        /// <param name="value">Populated current version number.</param>
        /// <returns>If read is succesfull return true; otherwise false.</returns>
        public static bool ReadCurrentRTTMInstallation(out string value)
        {
            bool returnValue = true;
            value = string.Empty;
            try
            {

                ReadSettings readCfg = new ReadSettings();
                string id = readCfg.ReadString(@"RealTimeTestManager\CurrentRTTMInstallation", @"Id", "");
                
                // base64 string to byte array
                byte[] bytes = Convert.FromBase64String(id);

                // byte array to string
                value = System.Text.Encoding.UTF8.GetString(bytes);
                
            }
            catch (Exception)
            {
                returnValue = false;
              
            }

            return returnValue;
        }

        /// <summary>
        /// Writes the active installed rttm version number to the torneTec configuration file.
        /// </summary>
        /// <param name="version">Current version number; null stores an empty Id, which matches no version.</param>
        /// <returns>If write is succesfull return true; otherwise false.</returns>
        public static bool WriteCurrentRTTMInstallation(Version version)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();

                // string to byte array
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(version?.ToString() ?? string.Empty);
                // byte array to base64 string
                string id = Convert.ToBase64String(bytes);
                
                writeCfg.WriteString(@"RealTimeTestManager\CurrentRTTMInstallation", @"Id", id);
                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Read additional module path from the torneTec configuration file 
        /// </summary>
        /// <param name="keepEmptyEntries">If true, empty entries are kept in the array; otherwise they are skipped.</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadModulePaths(out string[] value, bool keepEmptyEntries)
        {
            
            List<string> modulesPaths = new List<string>();
            bool returnValue = true;
            IValueNames names;
            try 
            {
                ReadSettings readCfg = new ReadSettings();
                // read the names of all enty
                names = readCfg.GetValueNames("RealTimeTestManager\\ModulePaths");

                // get all keys for the additional module paths
                for (int i = 0; i < names.Count; i++)
                {
                    // read the values of the entyy
                    string value_tmp = readCfg.ReadString("RealTimeTestManager\\ModulePaths", names.Item(i), "");
                    // if value is not empty insert the value in the array
                    if(keepEmptyEntries || value_tmp != string.Empty)
                    {
                        modulesPaths.Add(value_tmp);
                    }

                }
           
                // create String array and insert the module paths into the array
                value = modulesPaths.ToArray();

            }
            catch (Exception)
            {
                returnValue = false;
                // On failure callers get an empty array rather than null and can iterate the
                // result without a check.
                value = new string[0];
            }
            return returnValue;
        }

        /// <summary>
        /// Write additional module path to the torneTec configuration file.
        /// </summary>
        /// <param name="additionalModulePathList">additional module paths to write.</param>
        /// <returns>If write is succesfull return true; otherwise false.</returns>
        public static bool WriteModulePaths(ArrayList additionalModulePathList)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();
                
                // value number of each key
                int i = 0;

                // delete old entry
                writeCfg.ClearSection("RealTimeTestManager\\ModulePaths");

                // write each additional module path in key i
                foreach (object obj in additionalModulePathList)
                {
                    // Keys are the zero-based positions "0", "1", ...; each element is stored via
                    // ToString(), so a null element throws and the whole write fails before Save.
                    writeCfg.WriteString("RealTimeTestManager\\ModulePaths", i.ToString(), obj.ToString());
                    // increase key number
                    i++;
                }

                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Read the HelpDesk path form the torneTec configuration file.
        /// </summary>
        /// <param name="value">Populated path of the help subdirectory.</param>
        /// <param name="target">Name of the help subdirectory.</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadHelpDeskPath(out string value, string target)
        {
            bool returnValue = true;
            value = string.Empty;
            try
            {
               EnvironmentAccessor env = new EnvironmentAccessor();
               // path for the subdirectory of the helpdesk
               value = Path.Combine(env.OnlineHelpPath, "Online", target);
            
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }



        /// <summary>
        /// Looks for Pythonwin.exe under a Python installation whose version equals the given one,
        /// trying the default installation first and then all installations.
        /// </summary>
        public static bool ReadPythonWinPath(string version, out string value)
        {
            bool returnValue = false;
            value = string.Empty;
            try
            {
                // The leading backslash matters because the fragment is appended by string
                // concatenation, not Path.Combine, to the installation path.
                string pythonWinExePath = @"\lib\site-packages\Pythonwin\Pythonwin.exe";

                PythonInstallations pythonInstallations = new PythonInstallations();

                string tempValue = pythonInstallations.DefaultInstallation.Path + pythonWinExePath;
                // The default installation is taken only if its version matches and the executable
                // exists; otherwise every installation is scanned.
                if ((pythonInstallations.DefaultInstallation.Version.CompareTo(version) == 0)
                    && (File.Exists(tempValue)))
                {
                    returnValue = true;
                    value = tempValue;
                }
                else
                {
                    foreach (IPythonInstallation pythonInstallation in pythonInstallations)
                    {
                        // The loop does not stop on a match, so when several installations qualify
                        // the last one with an existing executable wins.
                        if (pythonInstallation.Version.CompareTo(version) == 0)
                        {
                            tempValue = pythonInstallation.Path + pythonWinExePath;
                            if (File.Exists(tempValue))
                            {
                                returnValue = true;
                                value = tempValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other readers, this failure is also written to standard error before
                // false is returned.
                Console.Error.WriteLine(ex);
                returnValue = false;
            }

            return returnValue;
        }


        /// <summary>
        /// Read the layout of the userinterface form the torneTec configuration file.
        /// </summary>
        /// <param name="dockLayout">Populated string with the layout of the dock panels.</param>
        /// <param name="barLayout">Populated string with the layout of the bars.</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadLayout(out string dockLayout, out string barLayout)
        {
            bool returnValue = true;
            dockLayout = string.Empty;
            barLayout = string.Empty;
            try
            {
                ReadSettings readCfg = new ReadSettings();
                // An absent layout gives an empty string with a true result, so callers must treat
                // empty as no saved layout.
                dockLayout = readCfg.ReadString("RealTimeTestManager", "DockingLayout", "");
                barLayout = readCfg.ReadString("RealTimeTestManager", "BarLayout", "");
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Write the layout of the userinterface to the torneTec configuration file.
        /// </summary>
        /// <param name="dockLayout">String with the layout of the dock panels.</param>
        /// <param name="barLayout">String with the layout of the bars.</param>
        /// <returns>If write successful return true; other wise false.</returns>
        public static bool WriteLayout(string dockLayout, string barLayout)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();
                writeCfg.WriteString("RealTimeTestManager", "DockingLayout", dockLayout);
                writeCfg.WriteString("RealTimeTestManager", "BarLayout", barLayout);
                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Read the editor path from the torneTec configuration file.
        /// </summary>
        /// <param name="value">Populated string with the editor path.</param>
        /// <returns>If Read successfull return true; otherwise false.</returns>
        public static bool ReadEditorPath(out string value)
        {
            bool returnValue = true;
            value = string.Empty;
            try
            {
                ReadSettings readCfg = new ReadSettings();
                // An absent editor path likewise yields an empty string and true.
                value = readCfg.ReadString("RealTimeTestManager", "EditorPath", "");
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }


        /// <summary>
        /// Write the editor path to the torneTec configuration file.
        /// </summary>
        /// <param name="value">String with the path to the editor..</param>
        /// <returns>If write successful return true; other wise false.</returns>
        public static bool WriteEditorPath(string value)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();
                writeCfg.WriteString("RealTimeTestManager", "EditorPath", value);
                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Read the flags to determine whether to seek platforms at RTTM start.
        /// </summary>
        /// <param name="autoSearch">Populated flag: seek platforms on startup.</param>
        /// <param name="overrideOption">Populated flag: this option overrides the platforms' own search option.</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadSeekPlatformsOnStartup(out bool autoSearch, out bool overrideOption)
        {
            bool returnValue = true;
            autoSearch = false;
            overrideOption = false;
            try
            {
                ReadSettings readCfg = new ReadSettings();
                // Only the exact text "true" sets a flag.
                autoSearch = readCfg.ReadString("RealTimeTestManager", "SeekPlatformsOnStartup", "false") == "true";
                overrideOption = readCfg.ReadString("RealTimeTestManager", "OverrideSeekPlatformsOnStartup", "false") == "true";
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Read the flag to determine whether the view settings are saved at RTTM exit.
        /// </summary>
        /// <param name="saveLayout">Populated flag: save the layout of the userinterface.</param>
        /// <returns>If Read successful return true; otherwise false.</returns>
        public static bool ReadSaveViewSettings(out bool saveLayout)
        {
            bool returnValue = true;
            saveLayout = false;
            try
            {
                ReadSettings readCfg = new ReadSettings();
                // Only the exact text "true" sets the flag.
                saveLayout = readCfg.ReadString("RealTimeTestManager", "SaveViewSettings", "false") == "true";
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Read boolean flag to determine whether to unzip demo tests at RTTM start.
        /// </summary>
        /// <returns>True if the stored flag is "true"; otherwise false.</returns>
        public static bool ReadUnzipDemosOnStart()
        {
            bool returnValue = false;
            string tmp = string.Empty;
            try
            {
                ReadSettings readCfg = new ReadSettings();
                tmp = readCfg.ReadString("RealTimeTestManager", "UnzipDemosOnStart", "");
                // Only the exact text "true" enables unzipping; a missing entry, any other text or
                // a read failure all give false, so the return value cannot distinguish failure
                // from a stored false.
                if (tmp == "true")
                {
                    returnValue = true;
                }
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Write boolean flag to determine whether to unzip demo tests at RTTM start.
        /// </summary>
        /// <param name="value">Flag to write.</param>
        /// <returns>If write successful return true; other wise false.</returns>
        public static bool WriteUnzipDemosOnStart(bool value)
        {
            bool returnValue = true;
            try
            {
                WriteSettings writeCfg = new WriteSettings();
                if (value)
                {
                    // Writes the lowercase literal that ReadUnzipDemosOnStart compares against.
                    writeCfg.WriteString("RealTimeTestManager", "UnzipDemosOnStart", "true");
                }
                else
                {
                    writeCfg.WriteString("RealTimeTestManager", "UnzipDemosOnStart", "false");
                }
                writeCfg.Save();
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }
    }
}
