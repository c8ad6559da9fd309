// Stand-in for the agent application's settings (JalveTix.EvolutionLibrary.AgentApp): read from the
// appSettings of the site's configuration.
using System.Configuration;

namespace JalveTix.EvolutionLibrary
{
    public static class AgentApp
    {
        /// <summary>
        /// Base URL of the web-chat server for the whole application (appSettings key
        /// "WebChatPrivateUrl"); null when unset.
        /// </summary>
        public static string WebChatPrivateUrl
        {
            get { return ConfigurationManager.AppSettings["WebChatPrivateUrl"]; }
        }
    }
}
