/*
 * Round-trips data through the message serializer and the three stores, and checks what a fresh
 * reader gets back. Message tests build an object with a DataProcessor factory, serialize it,
 * deserialize the text, then compare the command, the arguments and the user name. Credential,
 * settings and column tests save with one store or manager and load with a new instance, so values
 * must come from storage and not from memory. Only the settings test isolates its storage, by
 * giving its manager a new temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using GALVONIX.DataStruct;
using Xunit;

namespace GALVONIX.Tests
{
    // The message between the add-in and the server, and the stores of credentials, settings and columns.
    public class StorageTests
    {
        [Theory]
        [InlineData("GoToContact", CommandType.GoToContact)]
        [InlineData("CreateTicket", CommandType.CreateTicket)]
        public void OneContactMessageArrivesAsTheServersCommand(string command, CommandType expected)
        {
            Guid id = Guid.NewGuid();
            // Both commands carry one contact ID, so the expected Args is a one-element array
            // holding the GUID's string form.
            ActDataObject sent = command == "GoToContact" ? DataProcessor.CreateGoToContactObject(id) : DataProcessor.CreateCreateTicketObject(id);

            ActDataObject read = DataProcessor.DeserializeData(DataProcessor.SerializeData(sent));

            Assert.Equal(expected, read.Command);
            Assert.Equal(new[] { id.ToString() }, read.Args);
            // The test never sets a user name, so the assertion expects the factory to stamp the
            // message with the current OS user.
            Assert.Equal(Environment.UserName, read.Username);
        }

        [Fact]
        public void LookupMessageArrivesWithEveryContact()
        {
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid() };

            ActDataObject read = DataProcessor.DeserializeData(DataProcessor.SerializeData(DataProcessor.CreateLookupContactObject(ids)));

            Assert.Equal(CommandType.LookupContacts, read.Command);
            Assert.Equal(ids.Select(i => i.ToString()), read.Args);
            // An empty payload is expected to yield a message whose command is CommandType.Null,
            // not an exception.
            Assert.Equal(CommandType.Null, DataProcessor.DeserializeData("").Command);
        }

        [Fact]
        public void CredentialsAreStoredWithAnEncryptedPassword()
        {
            var aes = new Keystroke.Utilities.SimpleAES();
            var store = new Configuration.ConfigurationStore();
            // The password is encrypted before it reaches the store, so the store only ever holds
            // the cipher text.
            store.Save(new ConfigurationItem { Username = "agent", Password = aes.EncryptToString("s3cret") });

            // A second store instance shows the values were read back from storage rather than
            // kept by the first one.
            ConfigurationItem loaded = new Configuration.ConfigurationStore().Load();

            Assert.Equal("agent", loaded.Username);
            Assert.NotEqual("s3cret", loaded.Password);
            // Decrypting with the same SimpleAES instance must restore the plain text, so the
            // stored form is reversible with that key.
            Assert.Equal("s3cret", aes.DecryptString(loaded.Password));
        }

        [Fact]
        public void PluginSettingsAreSavedAndLoaded()
        {
            // A new GUID-named folder holds no earlier settings file, which is why the first
            // LoadConfig must return null.
            string folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid());
            var manager = new GlobalConfig.ConfigManager(folder);
            Assert.Null(manager.LoadConfig());

            var item = new GlobalConfig.ConfigurationItem { TicketWebAPIURL = "http://127.0.0.1:1/", TeamId = Guid.NewGuid(), StatusUpdatePromptDuration = 90 };
            item.ColorSettings.Add(new GlobalConfig.ColorSettings { Priority = "High", Color = System.Drawing.Color.Red });
            item.FormSettings.FormConfig.Add(new GlobalConfig.FormConfig { Name = "Survey", Url = "mailto:a@b.c" });
            manager.SaveConfig(item);

            GlobalConfig.ConfigurationItem loaded = new GlobalConfig.ConfigManager(folder).LoadConfig();
            Assert.Equal(item.TeamId, loaded.TeamId);
            Assert.Equal(90, loaded.StatusUpdatePromptDuration);
            // Colors are compared through ToArgb because a Color read back is an unnamed ARGB
            // value, and Equals would not match it with the named Red.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), loaded.ColorSettings.Single().Color.ToArgb());
            Assert.Equal("Survey", loaded.FormSettings.FormConfig.Single().Name);
        }

        [Fact]
        public void SeededColumnsComeBackAfterSaving()
        {
            var item = new ColumnConfigurationItem { TicketFieldNames = new System.Collections.Generic.List<GridFieldMap>() };
            // Seed is called on an empty list, and the assertions below expect it to add at least
            // the Number custom field and the CpnyName contact field.
            item.Seed();
            new ColumnConfigurationManager().SaveConfig(item);

            ColumnConfigurationItem loaded = new ColumnConfigurationManager().LoadConfig();

            // Both Equal on the list and Contains with new instances depend on GridFieldMap
            // comparing by value, since none of these objects is the one that was saved.
            Assert.Equal(item.TicketFieldNames, loaded.TicketFieldNames);
            Assert.Contains(new GridFieldMap { FieldName = "Number", RecordType = CRecordType.CustomField }, loaded.TicketFieldNames);
            Assert.Contains(new GridFieldMap { FieldName = "CpnyName", RecordType = CRecordType.Contact }, loaded.TicketFieldNames);
        }
    }
}
