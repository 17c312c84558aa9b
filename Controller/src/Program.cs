/*
 * Prepares an installed application's folder and configuration, or registers its COM libraries,
 * depending on the first command-line argument. Main first calls ReadConfigInformation, which
 * opens the first .config file beside the executable and fills the static fields with the product,
 * company, version and two folder paths. With no arguments, it grants the current user full
 * control of the executable's folder, then rewrites the href entries of a Runtime.dat file in the
 * library folder and inserts them into that config file. With argument "1", it copies support
 * files into the folder named by the LotusNotesPath setting, registers three DLLs through regsvr32
 * and records PASS or FAIL in the config. The static Configuration object is shared, so
 * ReadConfigInformation must run before AddValueinAppSetting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;

namespace Controller
{
    public class MessageClass
    {
    }
    class Program
    {
        #region GlobalDeclaration

        /// <summary>
        /// Library folder computed by ReadConfigInformation as system folder, company name and
        /// installer version; it is the source folder for Runtime.dat and the files copied before
        /// registration.
        /// </summary>
        static string CyvaVex_FolderPath_WIN = string.Empty;
        /// <summary>
        /// Folder holding the running executable; its last segment supplies the default installer
        /// version.
        /// </summary>
        static string CyvaVex_FolderPath_APP = string.Empty;
        static string Product_Name = string.Empty;
        static string Company_Name = string.Empty;
        static string AppConfigPath = string.Empty;
        static string Installer_Version = string.Empty;
        /// <summary>
        /// Raw WinMode setting; only "2" changes how the library folder is built.
        /// </summary>
        static string WinModes = string.Empty;
        static AppSettingsSection AppSettingObj = null;
        /// <summary>
        /// Opened by ReadConfigInformation and cleared by AddValueinAppSetting, so only one
        /// AddValueinAppSetting call per run can succeed.
        /// </summary>
        static Configuration Configurationobj = null;
        #endregion

        #region Functions
        static void Main(string[] args)
        {
            WindowsIdentity currentUserIdentity;
            try
            {
                // Any failure here, such as no .config file or a missing Product or Company key,
                // is caught below and nothing else runs.
                ReadConfigInformation(out CyvaVex_FolderPath_APP, out currentUserIdentity, out AppConfigPath, out CyvaVex_FolderPath_WIN, out AppSettingObj, out Configurationobj);

                if (args.Length == 0)
                {
                    try
                    {
                        // A permission failure is only printed, so the config merge below still
                        // runs.
                        SetAccess(currentUserIdentity.Name, CyvaVex_FolderPath_APP.TrimEnd('\\'));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                    SettingConfigRulesForRuntime(Product_Name, Company_Name, AppConfigPath);
                }
                else if (args.Length != 0 && args[0] == "1")
                {
                    // Without a LotusNotesPath setting nothing is registered and no result is
                    // written.
                    if (AppSettingObj.Settings["LotusNotesPath"] != null)
                    {
                        if (RegisterLNCOM(AppSettingObj.Settings["LotusNotesPath"].Value.ToString()))
                        {
                            // The console message prints even if the key write fails, because the
                            // return value is ignored.
                            AddValueinAppSetting("KICKSTARTRESULT", "PASS");
                            Console.WriteLine("PASS");

                        }
                        else
                        {
                            AddValueinAppSetting("KICKSTARTRESULT", "FAIL");
                            Console.WriteLine("FAIL");
                        }
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
        }

        /// <summary>
        /// Builds every path and setting the rest of the program uses from the executable's
        /// location and its config file.
        /// </summary>
        private static void ReadConfigInformation(out string p_appdirectory, out WindowsIdentity currentUserIdentity, out string MainConfigFile, out string p_libdirectory, out AppSettingsSection p_appsettingObj, out Configuration objConfiguration)
        {

            string installerVersion = string.Empty;

            string p_AppExecutableName = Assembly.GetExecutingAssembly().Location;
            p_appdirectory = Path.GetDirectoryName(p_AppExecutableName);
            string[] directory = p_appdirectory.Split(Path.DirectorySeparatorChar);

            // The executable's folder name is taken as the version, e.g. "...\Co\2.1" gives "2.1".
            installerVersion = directory[directory.Length - 1];

            currentUserIdentity = WindowsIdentity.GetCurrent();
            p_libdirectory = string.Empty;
            DirectoryInfo di = new DirectoryInfo(p_appdirectory);
            // The first match is used; an empty folder makes fi[0] throw, which Main catches.
            FileInfo[] fi = di.GetFiles("*.config");

            string mainConfigPath = Path.Combine(di.FullName, fi[0].ToString());

            ExeConfigurationFileMap MainConfigFileMap = new ExeConfigurationFileMap();
            MainConfigFileMap.ExeConfigFilename = mainConfigPath;
            objConfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(MainConfigFileMap, ConfigurationUserLevel.None);

            AppSettingsSection appSettingObj = (AppSettingsSection)objConfiguration.GetSection("appSettings");
            // A missing InstallerVersion is written to disk once, so later runs read the stored
            // value rather than the folder name.
            if (appSettingObj.Settings["InstallerVersion"] == null)
            {
                objConfiguration.AppSettings.Settings.Add("InstallerVersion", installerVersion);
                objConfiguration.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(objConfiguration.AppSettings.SectionInformation.Name);
            }

            // Product and Company are required; a missing key makes .Value throw.
            Product_Name = appSettingObj.Settings["Product"].Value;
            Company_Name = appSettingObj.Settings["Company"].Value;
            Installer_Version = appSettingObj.Settings["InstallerVersion"].Value;
            if (appSettingObj.Settings["WinMode"] != null)
                WinModes = appSettingObj.Settings["WinMode"].Value;
            p_appsettingObj = appSettingObj;
            MainConfigFile = mainConfigPath;

            string windowDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\');


            // In mode "2", "C:\Windows\system32" becomes "C:\Windows\", so the library folder is
            // "C:\Windows\Company\2.1" instead of one under system32. The match is case-sensitive,
            // and Replace removes every "system32" occurrence.
            if (!string.IsNullOrEmpty(WinModes) && WinModes == "2")
            {
                if (windowDirectory.EndsWith("system32"))
                {
                    windowDirectory = windowDirectory.Replace("system32", "");
                }
            }
            p_libdirectory = Path.Combine(windowDirectory, Company_Name, Installer_Version);
        }

        /// <summary>
        /// Overwrites an existing appSettings key and saves; a key not already in the file makes
        /// the indexer return null, the assignment throw and the method return false.
        /// </summary>
        internal static bool AddValueinAppSetting(string p_Key, string p_Value)
        {
            try
            {
                ConfigurationSection cs = Configurationobj.GetSection("appSettings") as ConfigurationSection;
                // A protected section is decrypted first so the value can be set, and it is saved
                // unprotected.
                if (cs.SectionInformation.IsProtected)
                    cs.SectionInformation.UnprotectSection();

                Configurationobj.AppSettings.Settings[p_Key].Value = p_Value;
                Configurationobj.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(Configurationobj.AppSettings.SectionInformation.Name);
                // Clearing both fields means any later call in this run fails through a null
                // reference and returns false.
                AppSettingObj = null;
                Configurationobj = null;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Turns each href in Runtime.dat into an absolute path under the library folder and
        /// appends the result to the main config; the parameters for app name and brand are not
        /// read.
        /// </summary>
        static bool SettingConfigRulesForRuntime(string p_AppName, string p_Brand, string p_MainConfigFile)
        {
            try
            {
                string strLibraryPath = CyvaVex_FolderPath_WIN.TrimEnd('\\');
                string[] p_arRuntimeLines;

                if (!string.IsNullOrEmpty(strLibraryPath))
                {
                    // Every separator is doubled, e.g. "C:\Win\Co" becomes "C:\\Win\\Co\\", so the
                    // written path carries escaped backslashes; the trailing pair is trimmed when
                    // combined below.
                    string[] p_arPathParts = strLibraryPath.Split('\\');
                    strLibraryPath = string.Empty;
                    foreach (string p_PathPart in p_arPathParts)
                    {
                        strLibraryPath += p_PathPart + "\\\\";
                    }
                }
                else
                {
                    Console.WriteLine("Unable to set setting configuration Rules");
                    return false;
                }
                string p_ReadData = string.Empty;

                // With no or empty Runtime.dat, strFileContent stays null, the append step returns
                // false, and the file is not deleted.
                if (File.Exists(Path.Combine(CyvaVex_FolderPath_WIN, "Runtime.dat")))
                {
                    p_ReadData = File.ReadAllText(Path.Combine(CyvaVex_FolderPath_WIN, "Runtime.dat"));
                }

                p_arRuntimeLines = null;
                string strFileContent = null;
                string strTempPath = string.Empty;
                if (!string.IsNullOrEmpty(p_ReadData))
                {
                    // Lines split on '\n' keep any trailing '\r', which is why it is stripped from
                    // the extracted path below.
                    p_arRuntimeLines = p_ReadData.Split('\n');

                    foreach (string p_RuntimeLine in p_arRuntimeLines)
                    {
                        if (p_RuntimeLine.Contains("href"))
                        {
                            int istartIndex = p_RuntimeLine.LastIndexOf("href");
                            // Skips the five characters of "href=", e.g. `<x href="lib/a.dll"/>`
                            // leaves `"lib/a.dll"/>`.
                            string tempPath = p_RuntimeLine.Substring(istartIndex + 5);

                            if (!string.IsNullOrEmpty(tempPath))
                            {
                                // Cutting at '>' and trimming '/' turns `"lib/a.dll"/>` into
                                // `"lib/a.dll"`, and the quote removal gives lib/a.dll.
                                strTempPath = tempPath.Split('>')[0].TrimEnd('/');
                                if (strTempPath.Contains("\""))
                                    strTempPath = strTempPath.Replace("\"", "");

                                strTempPath = strTempPath.Replace(" ", "");
                                strTempPath = strTempPath.Replace("\r", "");
                                string strRefurbishPath = Path.Combine(strLibraryPath.TrimEnd('\\'), strTempPath);
                                string setRefurbishPath = "href=\"" + strRefurbishPath + "\"";

                                // Removing the quoted relative path and then replacing "href="
                                // rebuilds `<x href="C:\\Win\\Co\lib/a.dll"/>`. Rewritten lines
                                // get no line break added, unlike the lines copied unchanged.
                                string strVarData = p_RuntimeLine.Replace("\"" + strTempPath + "\"", "");
                                strVarData = strVarData.Replace("href=", setRefurbishPath);
                                if (!string.IsNullOrEmpty(strVarData))
                                {
                                    strFileContent += strVarData;
                                }
                            }
                        }
                        else
                        {
                            strFileContent += p_RuntimeLine + "\r\n";
                        }
                    }
                }

                // The source file is deleted only after the content is added; a failed delete is
                // ignored.
                if (!AddContentToApplicationConfigFile(strFileContent, p_MainConfigFile))
                    return false;
                try
                {
                    File.Delete(Path.Combine(CyvaVex_FolderPath_WIN, "Runtime.dat"));
                }
                catch (Exception ex) { }

            }
            catch (Exception ex)
            {
                Console.WriteLine("InSettingConfigRulesForRuntime " + ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Inserts collect_data just before the config file's last line, normally the closing root
        /// tag, and rewrites the file.
        /// </summary>
        private static bool AddContentToApplicationConfigFile(string collect_data, string main_exe_Config)
        {
            string configText = null;
            string[] configLines;
            string newConfigText = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(collect_data))
                    return false;

                if (string.IsNullOrEmpty(main_exe_Config) || !File.Exists(main_exe_Config))
                    return false;

                configText = File.ReadAllText(main_exe_Config);

                configLines = configText.Split('\n');

                newConfigText = string.Empty;
                if (configLines != null)
                {
                    int iLinesFromEnd = 0;
                    // A file ending in a newline splits into a final empty element, so the
                    // insertion point moves up one line, e.g. for ["<a>", "</a>", ""] the data
                    // goes before "</a>".
                    if (string.IsNullOrEmpty(configLines[configLines.Length - 1]))
                    {
                        iLinesFromEnd = 2;
                    }
                    else
                        iLinesFromEnd = 1;
                    for (int i = 0; i < configLines.Length; i++)
                    {
                        if (i == (configLines.Length - iLinesFromEnd))
                        {
                            newConfigText = newConfigText + collect_data + "\n";
                            newConfigText = newConfigText + configLines[i] + "\n";
                        }
                        else
                        {
                            // Every element, including a trailing empty one, gets "\n" appended.
                            newConfigText = newConfigText + configLines[i] + "\n";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(newConfigText))
                {
                    try
                    {
                        // The file is deleted before writing; a failed delete is only logged, and
                        // WriteAllText then overwrites it anyway.
                        File.Delete(main_exe_Config);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Unable to delete application configuration file");
                    }
                    try
                    {
                        File.WriteAllText(main_exe_Config, newConfigText);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Unable to write application configuration file");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("In AddContentToApplicationConfigFile" + ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gives the user full control of the folder itself, replacing the user's existing allow
        /// entries, and then adds an inherit-only rule so subfolders and files also get full
        /// control. If either change reports no modification, nothing is written and false is
        /// returned.
        /// </summary>
        static bool SetAccess(string user, string folder)
        {

            FileSystemAccessRule rule = new FileSystemAccessRule(user, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            DirectoryInfo info = new DirectoryInfo(folder);

            DirectorySecurity ds = info.GetAccessControl(AccessControlSections.Access);
            bool modified;
            ds.ModifyAccessRule(AccessControlModification.Set, rule, out modified);

            if (!modified)
                return false;

            rule = new FileSystemAccessRule(user, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);

            ds.ModifyAccessRule(AccessControlModification.Add, rule, out modified);

            if (!modified)
                return false;

            info.SetAccessControl(ds);
            return true;
        }
        /// <summary>
        /// Adds two full-control rules for the current user, one on the folder alone and one
        /// inherited by subfolders and files, and writes them immediately.
        /// </summary>
        public static void SetFolderPermission(string folderPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(folderPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            WindowsIdentity currentUserIdentity = WindowsIdentity.GetCurrent();

            FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(currentUserIdentity.Name, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit
                    | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow);

            dSecurity.AddAccessRule(new FileSystemAccessRule(currentUserIdentity.Name, FileSystemRights.FullControl, AccessControlType.Allow));
            dSecurity.AddAccessRule(fileSystemAccessRule);
            dInfo.SetAccessControl(dSecurity);
            dInfo.Refresh();
        }

        /// <summary>
        /// Returns true only when the copy step and all three registrations succeed; all three
        /// registrations are attempted even after one fails.
        /// </summary>
        static private bool RegisterLNCOM(string p_strLotusNotesPath)
        {
            bool RegSuccess = true;
            try
            {
                //Copy APIS.dll at run time
                if (!CopyApisDll(p_strLotusNotesPath, CyvaVex_FolderPath_WIN))
                    return false;

                bool success_nlsxbe = false;
                bool success = false;
                bool successmail = false;
                success_nlsxbe = RegisterCOMdll(Path.Combine(p_strLotusNotesPath.TrimEnd('\\'), "nlsxbe.dll"));
                // This is the name CopyApisDll gives to the copied CyvaVexInternal.dll.
                success = RegisterCOMdll(Path.Combine(p_strLotusNotesPath.TrimEnd('\\'), "PrinoVexInternal.dll"));
                successmail = RegisterCOMdll(Path.Combine(CyvaVex_FolderPath_WIN.TrimEnd('\\'), "ChilkatMail_v7_9.dll"));
                if (!successmail)
                {
                    RegSuccess = false;
                }
                if (!success)
                {
                    RegSuccess = false;
                }
                if (!success_nlsxbe)
                {
                    RegSuccess = false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return RegSuccess;
        }

        /// <summary>
        /// Copies each of four files from appPath into IBMDir, overwriting, only where the source
        /// exists. Absent sources are skipped without error, but the first copy that throws stops
        /// the rest and returns false.
        /// </summary>
        static private bool CopyApisDll(string IBMDir, string appPath)
        {
            bool copyApisSuccess = true;
            try
            {
                if (File.Exists(Path.Combine(appPath, "ChilkatRelDll.lib")))
                    File.Copy(Path.Combine(appPath, "ChilkatRelDll.lib"), Path.Combine(IBMDir, "ChilkatRelDll.lib"), true);
                if (File.Exists(Path.Combine(appPath, "CkBaseRelDll.lib")))
                    File.Copy(Path.Combine(appPath, "CkBaseRelDll.lib"), Path.Combine(IBMDir, "CkBaseRelDll.lib"), true);
                if (File.Exists(Path.Combine(appPath, "lcppn.dll")))
                    File.Copy(Path.Combine(appPath, "lcppn.dll"), Path.Combine(IBMDir, "lcppn.dll"), true);
                if (File.Exists(Path.Combine(appPath, "CyvaVexInternal.dll")))
                    File.Copy(Path.Combine(appPath, "CyvaVexInternal.dll"), Path.Combine(IBMDir, "PrinoVexInternal.dll"), true);
            }
            catch (Exception ex)
            {
                copyApisSuccess = false;
            }
            return copyApisSuccess;
        }

        /// <summary>
        /// Runs regsvr32 silently (/s) with the quoted path and waits; an exit code of 0 counts as
        /// success.
        /// </summary>
        static private bool RegisterCOMdll(string dllName)
        {
            try
            {
                string arguments = "/s \"" + dllName + "\"";
                Process regsvr32 = new Process();
                string regsvr32Path = string.Empty;
                DirectoryInfo sysFolderPath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.System));
                // On a 64-bit system the SysWOW64 regsvr32 is used, so the DLLs are registered
                // through the 32-bit registration tool.
                if (IsOS64Bit(sysFolderPath))
                {
                    regsvr32Path = sysFolderPath.Parent.FullName + @"\SysWOW64\regsvr32.exe";
                }
                else
                {
                    regsvr32Path = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\') + @"\regsvr32.exe";
                }

                regsvr32.StartInfo.FileName = regsvr32Path;
                regsvr32.StartInfo.Arguments = arguments;

                regsvr32.StartInfo.UseShellExecute = false;
                regsvr32.StartInfo.CreateNoWindow = true;
                regsvr32.StartInfo.RedirectStandardOutput = true;
                regsvr32.Start();
                regsvr32.WaitForExit();
                int exitCode = regsvr32.ExitCode;
                regsvr32.Close();
                return exitCode == 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Detects a 64-bit system by a SysWOW64 folder next to the given folder, e.g.
        /// C:\Windows\System32 checks C:\Windows\SysWOW64.
        /// </summary>
        internal static bool IsOS64Bit(DirectoryInfo p_dir)
        {
            if (!string.IsNullOrEmpty(p_dir.Parent.FullName) && Directory.Exists(p_dir.Parent.FullName))
            {
                if (Directory.Exists(p_dir.Parent.FullName.TrimEnd('\\') + "\\SysWOW64"))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        #endregion 
    }
}
