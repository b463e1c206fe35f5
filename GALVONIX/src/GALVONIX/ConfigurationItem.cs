/*
 * Carries the username, password and database name that ConfigurationStore writes to and reads
 * from JSON. The parameterless constructor lets the deserializer create instances.
 */
using Keystroke.Utilities;
using System.Runtime.CompilerServices;

namespace GALVONIX
{
    public class ConfigurationItem
    {
        public string Username { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        // The e-mail add-in's CRM database.
        public string DatabaseName { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationItem() { }
    }
}
