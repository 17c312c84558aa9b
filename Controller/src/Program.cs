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

        static string CyvaVex_FolderPath_WIN = string.Empty;
        static string CyvaVex_FolderPath_APP = string.Empty;
        static string Product_Name = string.Empty;
        static string Company_Name = string.Empty;
        static string AppConfigPath = string.Empty;
        static string Intaller_Version = string.Empty;
        static string WinModes = string.Empty;
        static AppSettingsSection AppSettingObj = null;
        static Configuration Configurationobj = null;
        #endregion

        #region Functions
        static void Main(string[] args)
        {
            WindowsIdentity currentUserIdentity;
            try
            {
                ReadConfigInformation(out CyvaVex_FolderPath_APP, out currentUserIdentity, out AppConfigPath, out CyvaVex_FolderPath_WIN, out AppSettingObj, out Configurationobj);

                if (args.Length == 0)
                {
                    try
                    {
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
                    if (AppSettingObj.Settings["LotusNotesPath"] != null)
                    {
                        if (RegisterLNCOM(AppSettingObj.Settings["LotusNotesPath"].Value.ToString()))
                        {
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

        private static void ReadConfigInformation(out string p_appdirectory, out WindowsIdentity currentUserIdentity, out string MainConfigFile, out string p_libdirectory, out AppSettingsSection p_appsettingObj, out Configuration objConfiguration)
        {

            string installerVersion = string.Empty;

            string p_AppExecutableName = Assembly.GetExecutingAssembly().Location;
            p_appdirectory = Path.GetDirectoryName(p_AppExecutableName);
            string[] directory = p_appdirectory.Split(Path.DirectorySeparatorChar);

            for (int i = 1; i < (directory.Length + 1); i++)
            {
                if (i == directory.Length)
                {
                    installerVersion = directory[i - 1];
                }
            }

            currentUserIdentity = WindowsIdentity.GetCurrent();
            p_libdirectory = string.Empty;
            DirectoryInfo di = new DirectoryInfo(p_appdirectory);
            FileInfo[] fi = di.GetFiles("*.config");

            string mainConfigPath = Path.Combine(di.FullName, fi[0].ToString());

            ExeConfigurationFileMap MainConfigFileMap = new ExeConfigurationFileMap();
            MainConfigFileMap.ExeConfigFilename = mainConfigPath;
            objConfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(MainConfigFileMap, ConfigurationUserLevel.None);

            AppSettingsSection appSettingObj = (AppSettingsSection)objConfiguration.GetSection("appSettings");
            if (appSettingObj.Settings["InstallerVersion"] == null)
            {
                objConfiguration.AppSettings.Settings.Add("InstallerVersion", installerVersion);
                objConfiguration.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(objConfiguration.AppSettings.SectionInformation.Name);
            }

            ConfigurationSection cs = objConfiguration.GetSection("appSettings") as ConfigurationSection;

            Product_Name = appSettingObj.Settings["Product"].Value;
            Company_Name = appSettingObj.Settings["Company"].Value;
            Intaller_Version = appSettingObj.Settings["InstallerVersion"].Value;
            if (appSettingObj.Settings["WinMode"] != null)
                WinModes = appSettingObj.Settings["WinMode"].Value;
            p_appsettingObj = appSettingObj;
            MainConfigFile = mainConfigPath;

            string windowDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\');


            if (!string.IsNullOrEmpty(WinModes) && WinModes == "2")
            {
                if (windowDirectory.EndsWith("system32"))
                {
                    windowDirectory = windowDirectory.Replace("system32", "");
                }
            }
            p_libdirectory = Path.Combine(windowDirectory, Company_Name, Intaller_Version);
        }

        internal static bool AddValueinAppSetting(string p_Key, string p_Value)
        {
            try
            {
                ConfigurationSection cs = Configurationobj.GetSection("appSettings") as ConfigurationSection;
                if (cs.SectionInformation.IsProtected)
                    cs.SectionInformation.UnprotectSection();

                Configurationobj.AppSettings.Settings[p_Key].Value = p_Value;
                Configurationobj.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(Configurationobj.AppSettings.SectionInformation.Name);
                AppSettingObj = null;
                Configurationobj = null;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        static bool SettingConfigRulesForRuntime(string p_AppName, string p_Brand, string p_MainConfigFile)
        {
            try
            {
                string strAppName = p_AppName;
                string strAppBrand = p_Brand;
                string strDifferentPath = p_MainConfigFile;
                string strWinTempPathName = CyvaVex_FolderPath_WIN.TrimEnd('\\');
                string[] p_arRegistryData;

                if (!string.IsNullOrEmpty(strWinTempPathName))
                {
                    string[] p_arSplitData = strWinTempPathName.Split('\\');
                    strWinTempPathName = string.Empty;
                    foreach (string p_arData in p_arSplitData)
                    {
                        strWinTempPathName += p_arData + "\\\\";
                    }
                }
                else
                {
                    Console.WriteLine("Unable to set setting configuration Rules");
                    return false;
                }
                string p_ReadData = string.Empty;

                if (File.Exists(Path.Combine(CyvaVex_FolderPath_WIN, "Runtime.dat")))
                {
                    p_ReadData = File.ReadAllText(Path.Combine(CyvaVex_FolderPath_WIN, "Runtime.dat"));
                }

                p_arRegistryData = null;
                string strFileContect = null;
                string strTempPath = string.Empty;
                if (!string.IsNullOrEmpty(p_ReadData))
                {
                    p_arRegistryData = p_ReadData.Split('\n');

                    foreach (string p_DyanamicData in p_arRegistryData)
                    {
                        if (p_DyanamicData.Contains("href"))
                        {
                            int istartIndex = p_DyanamicData.LastIndexOf("href");
                            string tempPath = p_DyanamicData.Substring(istartIndex + 5);

                            if (!string.IsNullOrEmpty(tempPath))
                            {
                                strTempPath = tempPath.Split('>')[0].TrimEnd('/');
                                if (strTempPath.Contains("\""))
                                    strTempPath = strTempPath.Replace("\"", "");

                                strTempPath = strTempPath.Replace(" ", "");
                                strTempPath = strTempPath.Replace("\r", "");
                                string strRefurbishPath = Path.Combine(strWinTempPathName.TrimEnd('\\'), strTempPath);
                                string setRefurbishPath = "href=\"" + strRefurbishPath + "\"";

                                string strVarData = p_DyanamicData.Replace("\"" + strTempPath + "\"", "");
                                strVarData = strVarData.Replace("href=", setRefurbishPath);
                                if (!string.IsNullOrEmpty(strVarData))
                                {
                                    strFileContect += strVarData;
                                }
                            }
                        }
                        else
                        {
                            strFileContect += p_DyanamicData + "\r\n";
                        }
                    }
                }

                if (!AddContentToApplicationConfigFile(strFileContect, strDifferentPath))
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
        private static bool AddContentToApplicationConfigFile(string collect_data, string main_exe_Config)
        {
            string result_read = null;
            string[] new_array;
            string datanew = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(collect_data))
                    return false;

                if (string.IsNullOrEmpty(main_exe_Config) || !File.Exists(main_exe_Config))
                    return false;

                result_read = File.ReadAllText(main_exe_Config);

                new_array = result_read.Split('\n');

                datanew = string.Empty;
                if (new_array != null)
                {
                    int iCount = 0;
                    if (string.IsNullOrEmpty(new_array[new_array.Length - 1]))
                    {
                        iCount = 2;
                    }
                    else
                        iCount = 1;
                    for (int i = 0; i < new_array.Length; i++)
                    {
                        if (i == (new_array.Length - iCount))
                        {
                            datanew = datanew + collect_data + "\n";
                            datanew = datanew + new_array[i] + "\n";
                        }
                        else
                        {
                            datanew = datanew + new_array[i] + "\n";
                        }
                    }
                }

                if (!string.IsNullOrEmpty(datanew))
                {
                    try
                    {
                        File.Delete(main_exe_Config);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Unable to delete application configuration file");
                    }
                    try
                    {
                        File.WriteAllText(main_exe_Config, datanew);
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
        static bool SetAccess(string user, string folder)
        {

            FileSystemAccessRule rule = new FileSystemAccessRule(user, FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.None, System.Security.AccessControl.PropagationFlags.NoPropagateInherit, System.Security.AccessControl.AccessControlType.Allow);
            DirectoryInfo info = new DirectoryInfo(folder);

            DirectorySecurity ds = info.GetAccessControl(AccessControlSections.Access);
            bool modified;
            ds.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Set, rule, out modified);

            if (!modified)
                return false;

            rule = new FileSystemAccessRule(user, FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.InheritOnly, System.Security.AccessControl.AccessControlType.Allow);

            ds.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Add, rule, out modified);

            if (!modified)
                return false;

            info.SetAccessControl(ds);
            return true;
        }
        public static void SetFolderPermission(string folderPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(folderPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            WindowsIdentity currentUserIdentity = WindowsIdentity.GetCurrent();

            FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(currentUserIdentity.Name, FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit
                    | System.Security.AccessControl.InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow);

            dSecurity.AddAccessRule(new FileSystemAccessRule(currentUserIdentity.Name, FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
            dSecurity.AddAccessRule(fileSystemAccessRule);
            dInfo.SetAccessControl(dSecurity);
            dInfo.Refresh();
        }

        static private bool RegisterLNCOM(string p_strLotusNotesPath)
        {
            bool RegSuccess = true;
            try
            {
                object IBMLotusDir = p_strLotusNotesPath;
                //Copy APIS.dll at run time
                if (!CopyApisDll(IBMLotusDir, CyvaVex_FolderPath_WIN))
                    return false;

                bool success_nlsxbe = false;
                bool success = false;
                bool successmail = false;
                success_nlsxbe = RegisterCOMdll(Path.Combine(IBMLotusDir.ToString().TrimEnd('\\'), "nlsxbe.dll"));
                success = RegisterCOMdll(Path.Combine(IBMLotusDir.ToString().TrimEnd('\\'), "PrinoVexInternal.dll"));
                successmail = RegisterCOMdll(Path.Combine(CyvaVex_FolderPath_WIN.ToString().TrimEnd('\\'), "ChilkatMail_v7_9.dll"));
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
                if (!success)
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

        static private bool CopyApisDll(object IBMDir, string appPath)
        {
            bool copyApisSuccess = true;
            try
            {
                if (File.Exists(Path.Combine(appPath, "ChilkatRelDll.lib")))
                    File.Copy(Path.Combine(appPath, "ChilkatRelDll.lib"), Path.Combine(IBMDir.ToString(), "ChilkatRelDll.lib"), true);
                if (File.Exists(Path.Combine(appPath, "CkBaseRelDll.lib")))
                    File.Copy(Path.Combine(appPath, "CkBaseRelDll.lib"), Path.Combine(IBMDir.ToString(), "CkBaseRelDll.lib"), true);
                if (File.Exists(Path.Combine(appPath, "lcppn.dll")))
                    File.Copy(Path.Combine(appPath, "lcppn.dll"), Path.Combine(IBMDir.ToString(), "lcppn.dll"), true);
                if (File.Exists(Path.Combine(appPath.ToString(), "CyvaVexInternal.dll")))
                    File.Copy(Path.Combine(appPath, "CyvaVexInternal.dll"), Path.Combine(IBMDir.ToString(), "PrinoVexInternal.dll"), true);
            }
            catch (Exception ex)
            {
                copyApisSuccess = false;
            }
            return copyApisSuccess;
        }

        static private bool RegisterCOMdll(string dllName)
        {
            try
            {
                String fileToCopy = "/s \"" + dllName + "\"";
                Process compiler = new System.Diagnostics.Process();
                string regsvr32Path = string.Empty;
                DirectoryInfo sysFolderPath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.System));
                if (IsOS64Bit(sysFolderPath))
                {
                    regsvr32Path = sysFolderPath.Parent.FullName + @"\SysWOW64\regsvr32.exe";
                }
                else
                {
                    regsvr32Path = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\') + @"\regsvr32.exe";
                }

                compiler.StartInfo.FileName = regsvr32Path;
                compiler.StartInfo.Arguments = fileToCopy;

                compiler.StartInfo.UseShellExecute = false;
                compiler.StartInfo.CreateNoWindow = true;
                compiler.StartInfo.RedirectStandardOutput = true;
                compiler.Start();
                compiler.WaitForExit();
                int exitCode = compiler.ExitCode;
                compiler.Close();
                return exitCode == 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        internal static bool IsOS64Bit(System.IO.DirectoryInfo p_dir)
        {
            bool isLocal = false;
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
                return isLocal;
        }
        #endregion 
    }
}
