/*
 * Checks that settings in config.xml load, save and load again, and that a missing or broken file
 * fails to load. Each test runs in a new temporary working directory, set by the constructor and
 * undone by Dispose, because ConfiguratorModel works on config.xml in the working directory. The
 * shipped copy is taken from the build output, and the round trip reloads it into a new model, so
 * the value checked comes from the saved file and not from memory.
 */
using System;
using System.IO;
using LandaLix;
using LandaLix.Models;
using Xunit;

// The program reads config.xml and writes logs.txt in the working directory, which some tests move.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WallClient.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Read at field initialisation, before the constructor changes the working directory, so
        /// Dispose can return to it.
        /// </summary>
        private readonly string startDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// Based on AppContext.BaseDirectory rather than the working directory, so the path stays
        /// valid after the constructor moves away.
        /// </summary>
        private readonly string shippedConfig = Path.Combine(AppContext.BaseDirectory, "config.xml");

        public SettingsTests()
        {
            Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = startDirectory;
        }

        [Fact]
        public void ShippedSettingsLoadAndASavedChangeLoadsAgain()
        {
            // LoadConfiguration looks in the working directory, which starts empty, so the shipped
            // settings are copied there first.
            File.Copy(shippedConfig, "config.xml");
            var configurator = new ConfiguratorModel();

            Assert.True(configurator.LoadConfiguration());
            Assert.Contains(configurator.Config.Users, user => user.Admin);
            Assert.Contains(configurator.Config.Users, user => !user.Admin);
            var net = Assert.IsType<NetConnectionDataModel>(configurator.Config.Connections[0]);
            Assert.Equal(ConnectionWay.Net, net.Way);
            Assert.Equal(5000, net.NetPort);
            Assert.Equal(ConnectionWay.Com, Assert.IsType<ComConnectionDataModel>(configurator.Config.Connections[1]).Way);

            configurator.Config.Users[1].SavePassword = true;
            Assert.True(configurator.SaveConfiguration());
            var reloaded = new ConfiguratorModel();
            Assert.True(reloaded.LoadConfiguration());
            Assert.True(reloaded.Config.Users[1].SavePassword);
            Assert.Equal(2, reloaded.Config.Connections.Count);
        }

        [Fact]
        public void MissingOrCorruptedSettingsFailToLoad()
        {
            Assert.False(new ConfiguratorModel().LoadConfiguration());
            // Keeping only the first 200 characters cuts the document off partway; the shipped
            // file must be longer than that, or Substring throws.
            File.WriteAllText("config.xml", File.ReadAllText(shippedConfig).Substring(0, 200));
            Assert.False(new ConfiguratorModel().LoadConfiguration());
        }
    }
}
