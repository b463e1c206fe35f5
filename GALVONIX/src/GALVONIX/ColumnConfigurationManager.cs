/*
 * Saves and loads the column configuration as colconfig.json in the current user's roaming
 * application-data folder. LoadConfig returns null when no file exists, so callers must supply
 * their own default, for example a seeded ColumnConfigurationItem. Both methods wrap any failure
 * in a plain Exception that keeps the original as its inner exception.
 */
using System;
using System.IO;
using System.Text;

namespace GALVONIX
{
    public class ColumnConfigurationManager
    {
        readonly string fileLocation;

        public ColumnConfigurationManager()
        {
            // Built once in the constructor, so both methods use the same path.
            this.fileLocation =
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + "\\colconfig.json";
        }

        public ColumnConfigurationItem LoadConfig()
        {
            FileStream file = null;

            try
            {
                if (File.Exists(this.fileLocation))
                {
                    string settings = "";
                    // Reads UTF-8, as SaveConfig writes it through File.CreateText.
                    using (var sr = new StreamReader(this.fileLocation, System.Text.Encoding.UTF8))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Line breaks are dropped when joining; JSON keeps newlines only as
                            // whitespace or escapes, so the parse result is unchanged.
                            settings += line;
                        }
                    }
                    // An empty file deserializes to null, which reaches the caller the same way a
                    // missing file does.
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<ColumnConfigurationItem>(settings);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("[User settings error] Could not load cache data :" + ex.Message, ex);
            }
            finally
            {
                // Explicitly release the file handle as this is an un-managed resource
                // and might not get automatically release when the objects are disposed/
                // garbage collected which would cause other apps to not have access
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        public bool SaveConfig(ColumnConfigurationItem newDetails)
        {
            try
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(newDetails);

                if (File.Exists(this.fileLocation))
                {
                    // Because the old file is deleted first, a failed write leaves no file, and
                    // the next LoadConfig returns null instead of the old settings.
                    File.Delete(this.fileLocation);
                }

                using (TextWriter tw = File.CreateText(this.fileLocation))
                {
                    tw.Write(json);
                }

                // Only true is returned; failure surfaces as an exception, never as false.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("[User settings error] Could not save cache data :" + ex.Message, ex);
            }
        }
    }
}
