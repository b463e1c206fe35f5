/*
 * Pairs a table's internal name with a display name and uses only the display name when the object
 * is turned into text.
 */
using System.Runtime.CompilerServices;

namespace GALVONIX
{
    public class CustomTableObject
    {
        public string DisplayName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomTableObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Name never appears here, and an unset DisplayName gives null.
            return DisplayName;
        }
    }
}
