using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Calabash.Monitor.UC;
using GalriVia;
using GalriVia.Model.Protocol;
using Xunit;

namespace Tests.SmallLibs
{
    public class UCProxyTests
    {
        // The module check of UCProxy.Start(): after the service install/start (Windows' service programs,
        // followed through the code only) it reads modules.json and waits for each wanted module's config.json.
        [Fact]
        public void ModuleCheck_WaitsForTheWantedModulesConfigFromModulesJson()
        {
            // Mono takes %AppData% from XDG_CONFIG_HOME: point it at a temp folder for this test.
            var old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            var appData = Path.Combine(Path.GetTempPath(), "uc_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            try
            {
                var service = DirectoryBLL.GetServicePath();
                Assert.StartsWith(appData, service);
                Directory.CreateDirectory(service);
                File.WriteAllText(Path.Combine(service, "modules.json"),
                    "{\"ModuleList\":[{\"Name\":\"Hotkey\",\"Version\":{\"Code\":2,\"Compatible\":1,\"Name\":\"1.0.2\"},\"Directory\":\"Hot\",\"IsEnable\":true}," +
                    "{\"Name\":\"PluginStarter\",\"Version\":{\"Code\":3,\"Compatible\":1,\"Name\":\"1.0.3\"},\"Directory\":\"Starter\",\"IsEnable\":true}]}");
                Directory.CreateDirectory(Path.Combine(service, "Hot"));
                File.WriteAllText(Path.Combine(service, "Hot", "config.json"), "{}");

                var proxy = new UCProxy();
                proxy.AddNeedModule(new ModuleMapping().PluginStarter);
                var check = typeof(UCProxy).GetMethod("CheckModulesExist", BindingFlags.Instance | BindingFlags.NonPublic);
                var task = Task.Run(() => check.Invoke(proxy, null));

                Assert.False(task.Wait(2500)); // PluginStarter's folder "Starter" has no config.json yet
                Directory.CreateDirectory(Path.Combine(service, "Starter"));
                File.WriteAllText(Path.Combine(service, "Starter", "config.json"), "{}");
                Assert.True(task.Wait(5000));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
                if (Directory.Exists(appData)) Directory.Delete(appData, true);
            }
        }
    }
}
