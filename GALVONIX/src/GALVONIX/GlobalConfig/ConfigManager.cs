using System.IO;
using Newtonsoft.Json;

namespace GALVONIX.GlobalConfig
{
    //Loads and saves the plug-in settings as JSON in the given folder
    public class ConfigManager
    {
        public const string ConfigFileName = "GlobalConfig.json";

        private readonly string configPath;

        public ConfigManager(string folder)
        {
            configPath = Path.Combine(folder, ConfigFileName);
        }

        //The stored settings, or null when none are stored
        public ConfigurationItem LoadConfig()
        {
            if (!File.Exists(configPath))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<ConfigurationItem>(File.ReadAllText(configPath));
        }

        public void SaveConfig(ConfigurationItem item)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(configPath));
            File.WriteAllText(configPath, JsonConvert.SerializeObject(item, Formatting.Indented));
        }
    }
}
