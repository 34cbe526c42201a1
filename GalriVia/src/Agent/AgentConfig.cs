namespace GalriVia.Agent
{
    public class AgentConfig
    {
        public static readonly string AGENT_SERVICE_NAME = Encrypt.TEXT("DormelorAgentService");
        public static readonly string SEND_AGENT_KEY = Encrypt.TEXT("10_1_1_1");
    }
}
