/*
 * Keeps one ConfigurationItem as JSON in a file under the user's roaming application-data folder.
 * The instance constructor builds ConfigPath from a fixed subfolder and the static file name,
 * creating the folder if it is missing, so the path is ready before Load or Save runs. Load
 * returns null when no file exists and otherwise deserializes the file's whole text. Save
 * serializes the item, replaces any existing file and returns true. Both methods wrap any failure
 * in a new Exception with a prefixed message and the original as its inner exception.
 */
using GALVONIX;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Configuration
{
    public class ConfigurationStore
    {
        public static string ConfigFileName;

        public string ConfigPath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConfigurationStore()
        {
            // The leading backslash lets the name be appended straight onto the folder path in the
            // constructor.
            ConfigFileName = @"\Configuration.idd";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationStore()
        {
            ConfigPath = "";

            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EmailThreading";

            if (! Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            ConfigPath = folderPath + ConfigFileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationItem Load()
        {
            try
            {
                if (File.Exists(ConfigPath))
                {
                    string json = "";

                    using (StreamReader reader = new StreamReader(ConfigPath, Encoding.UTF8))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Lines are joined with no separator, so the file's line breaks are
                            // dropped before the text is parsed.
                            json = json + line;
                        }
                    }
                    return JsonConvert.DeserializeObject<ConfigurationItem>(json);
                }
                else
                {
                    // A missing file is not an error here, so callers get null instead of an
                    // exception.
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR LOADING CONFIGURATION FILE: " + ex.Message, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save(ConfigurationItem configurationItem)
        {
            try
            {
                String json = JsonConvert.SerializeObject(configurationItem);

                if (File.Exists(ConfigPath))
                {
                    File.Delete(ConfigPath);
                }

                using (TextWriter writer = File.CreateText(ConfigPath))
                {
                    writer.Write(json);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR WRITING TO CONFIGURATION FILE: " + ex.Message, ex);
            }
        }
    }
}
