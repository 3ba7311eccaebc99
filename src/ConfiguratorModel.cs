/*
 * Holds users and saved wall connections in one Configuration object and reads or writes it as XML
 * with XmlSerializer. Both methods catch every exception and report only true or false, so a
 * missing file or malformed XML shows up as a false result.
 */
using LandaLix.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LandaLix
{
    public class Configuration
    {
        public List<UserModel> Users { get; set; } = new List<UserModel>();
        public List<ConnectionDataModel> Connections { get; set; } = new List<ConnectionDataModel>();
    }

    /// <summary>
    /// Keeps the settings in config.xml in the working directory.
    /// </summary>
    public class ConfiguratorModel : IConfigurator
    {
        private static readonly string configFileName = "config.xml";

        /// <summary>
        /// Stays null until LoadConfiguration succeeds; a failed load leaves the previous value
        /// untouched, since the assignment runs only after Deserialize returns.
        /// </summary>
        public Configuration Config { get; private set; }

        public bool LoadConfiguration()
        {
            try
            {
                using (var stream = File.OpenRead(configFileName))
                {
                    Config = (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SaveConfiguration()
        {
            try
            {
                // File.Create replaces any existing file, so each save rewrites the whole
                // configuration.
                using (var stream = File.Create(configFileName))
                {
                    new XmlSerializer(typeof(Configuration)).Serialize(stream, Config);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
