using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// This class deals with configuration-settings file.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Represents a collection of key/value pair configuration elements.
        /// </summary>
        internal static KeyValueConfigurationCollection m_keyValueCollection;
         
        #region Static Constructor

        /// <summary>
        /// Default constructor to create a new, empty collection.
        /// </summary>
        static Settings()
        {
            // Kept as the fallback if decryptConfigSection fails. While it stays empty,
            // GetSettingValue returns null for every key.
            m_keyValueCollection = new KeyValueConfigurationCollection();
            // Encrypts the file first if needed, so the appSettings section on disk is left in
            // protected form.
            encryptConfigSection("appSettings");
            // Must run after encryption. It loads the settings into m_keyValueCollection, and only
            // the in-memory copy is unprotected.
            decryptConfigSection("appSettings");
        }

        #endregion
        
        #region Function Get Key Value
        
        /// <summary>
        /// Returns value of AppSettings.Settings.Key.
        /// </summary>
        /// <param name="keyName">Name whose value to be retrieved.</param>
        /// <returns>string,returned value.</returns>
        internal static string GetSettingValue(string keyName)
        {
            string Key_Value = null;
            
            // Every failure is swallowed, so null can mean a missing key, an unreadable file, or
            // no settings loaded.
            try
            {
                //Create instance of Configuration.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                // Makes later ConfigurationManager.AppSettings reads go back to disk. The config
                // object opened above is already read fresh from the file.
                ConfigurationManager.RefreshSection("appSettings");
                ConfigurationSection config_section = config.GetSection("appSettings");
                // Checks the collection loaded at startup. Keys added later through
                // AddKeyValueinAppSetting do not change this count.
                if (m_keyValueCollection.Count != 0)
                {
                    // Changes only this in-memory object. Nothing is saved here, so the file stays
                    // protected.
                    if (config_section.SectionInformation.IsProtected)
                       config_section.SectionInformation.UnprotectSection();

                    // A missing key gives a null element, and reading .Value then throws. That
                    // exception is caught, so a missing key returns null.
                    Key_Value = config.AppSettings.Settings[keyName].Value;
                }
            }
            catch(Exception exp)
            {
              
            }
            finally
            {
               
            }
            return Key_Value;
        }

        #endregion

        #region Function Add Key-Value in app.config

        /// <summary>
        /// Adds value to add section of appSetting file.
        /// </summary>
        /// <param name="p_Key">Key whose value is provided.</param>
        /// <param name="p_Value">Value that is being added.</param>
        /// <returns>Boolean, true or false.</returns>
        internal static bool AddKeyValueinAppSetting(string p_Key, string p_Value)
        {
            // If the key already exists, KeyValueConfigurationCollection.Add appends the new value
            // to the old one after a comma instead of replacing it.
            try
            {
                //Create instance of Configuration.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath); ;
                //Add values to AppSettings.
                configuration.AppSettings.Settings.Add(p_Key, p_Value);
                //Save values.
                configuration.Save(ConfigurationSaveMode.Modified);
                //Refresh Section AppSettings.
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
                
                //Create instance of configuration section.
                ConfigurationSection config_section = configuration.GetSection("appSettings");
                
                // Returning true means the save succeeded. The startup copy in
                // m_keyValueCollection is not updated by this call.
                return true;
            }
            catch (Exception exp)
            {
                
                return false;
            }
        }

        #endregion

        #region Function Remove Key in app.config

        /// <summary>
        /// Removes Key from appsetting file.
        /// </summary>
        /// <param name="p_Key">Key that is to be removed.</param>
        /// <returns>Boolean,true or false.</returns>
        internal static bool RemoveKeyinAppSetting(string p_Key)
        {
            try
            {
                //Create object configuration.               
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath); ;
                //remove key.
                configuration.AppSettings.Settings.Remove(p_Key);
                //save configuration.
                configuration.Save(ConfigurationSaveMode.Modified);
                //refresh config file.
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
                
                //Create object configuration section.
                ConfigurationSection config_section = configuration.GetSection("appSettings");
                return true;
            }
            catch (Exception exp)
            {
                
                return false;
            }
        }

        #endregion

        #region Function encrypt Config section

        /// <summary>
        /// Function to encrypt configSection.
        /// </summary>
        /// <param name="p_strSectName">Name of the section.</param>
        /// <returns>Boolean, true or false.</returns>
        internal static bool encryptConfigSection(string p_strSectName)
        {
            // An unknown section name makes GetSection return null. The resulting exception ends
            // here as false.
            try
            {
                //Create configuration instance.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //Create instance of configuration file.
                ConfigurationSection config_section = config.GetSection(p_strSectName);

                // A section that is already protected is left untouched and not rewritten, and the
                // method still returns true.
                if (!config_section.SectionInformation.IsProtected)
                {
                    // Uses the Windows DPAPI-based provider. The protected text can only be read
                    // back where those data-protection keys are available.
                    config_section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    // The section's values were not edited, so without ForceSave the save would
                    // not write the encrypted form to disk.
                    config_section.SectionInformation.ForceSave = true;
                    config.Save(ConfigurationSaveMode.Full);
                }
            }
            catch (Exception exp)
            {
               
                return false;
            }
            return true;
        }

        #endregion

        #region Function decrypt Config Section 

        /// <summary>
        /// Function to decrypt configSection.
        /// </summary>
        /// <param name="p_strSectName">Name of the section that is to be decrypted.</param>
        /// <returns>Boolean, true or false.</returns>
        internal static bool decryptConfigSection(string p_strSectName)
        {
            try
            {
                //Create configuration instance.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //Create instance of configuration file.
                ConfigurationSection config_section = config.GetSection(p_strSectName);

                // No Save follows, so only the loaded copy is in plain form while the file stays
                // protected.
                if (config_section.SectionInformation.IsProtected)
                    config_section.SectionInformation.UnprotectSection();

                // Replaces the shared collection that GetSettingValue uses to decide whether any
                // settings exist.
                m_keyValueCollection = config.AppSettings.Settings;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Function decrypt Config Section (for Installation purpose only)

        /// <summary>
        /// Function to decrypt configSection.
        /// </summary>
        /// <param name="p_strSectName">Name of the section that is to be decrypted.</param>
        /// <returns>Boolean, true or false.</returns>
        internal static bool decryptConfigSection(string p_strSectName, string p_strExecutablePath)
        {
            // Opens the configuration of the given executable rather than this one. Any failure,
            // including a bad path, returns false.
            try
            {
                //Create configuration instance.
                Configuration config = ConfigurationManager.OpenExeConfiguration(p_strExecutablePath);
                //Create instance of configuration file.
                ConfigurationSection config_section = config.GetSection(p_strSectName);

                if (config_section.SectionInformation.IsProtected)
                    config_section.SectionInformation.UnprotectSection();

                // Overwrites the same static collection as the other overload, so the last call
                // wins.
                m_keyValueCollection = config.AppSettings.Settings;
            }
            catch (Exception exp)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
