namespace GalriVia.Model.Protocol
{
    /// <summary>
    /// 服务模块：modules.json 中的名称与进程名（不含 .exe）
    /// </summary>
    public class ModuleBlock
    {
        public ModuleBlock(string name, string processName)
        {
            Name = name;
            ProcessName = processName;
        }

        public string Name { get; private set; }

        public string ProcessName { get; private set; }
    }

    public class ModuleMapping
    {
        public ModuleBlock AccountFramework { get; } = new ModuleBlock("AccountFramework", "AccountFramework");

        public ModuleBlock Daemon { get; } = new ModuleBlock("DaemonHost", "DaemonHost");

        public ModuleBlock GameCapture { get; } = new ModuleBlock("GameCapture", "GameCapture");

        public ModuleBlock Hot { get; } = new ModuleBlock("Hotkey", "Hotkey");

        public ModuleBlock ViewMiddleware { get; } = new ModuleBlock("ViewMiddleware", "ViewMiddleware");

        public ModuleBlock PluginStarter { get; } = new ModuleBlock("PluginStarter", "PluginStarter");
    }
}
