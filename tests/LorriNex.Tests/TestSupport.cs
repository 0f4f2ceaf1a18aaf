using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using Splat;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorriNex.Tests
{
    /// <summary>
    /// Points HOME at a temporary folder before any test runs, so the config and data of the
    /// tests never touch the user's own.
    /// </summary>
    public static class TestSupport
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "lorrinex-tests-" + Guid.NewGuid().ToString("N"));

        [ModuleInitializer]
        public static void Init()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Bootstrapper.Init(resolver => resolver.Register(() => ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig())));
        }

        /// <summary>
        /// Changes the saved config and writes it back.
        /// </summary>
        public static LorriNexConfig UpdateConfig(Action<LorriNexConfig> change)
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            change(config);
            Task.Run(() => ConfigManager.UpdateConfig(config)).Wait();
            return config;
        }
    }
}
