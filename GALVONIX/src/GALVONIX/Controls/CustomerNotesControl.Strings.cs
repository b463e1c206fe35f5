/*
 * Turns an integer id into a string by casting what Resources2.ResourceStrings.gbj returns;
 * missing-XML-comment warnings stay off meanwhile.
 */
#pragma warning disable 1591

namespace GALVONIX.Controls
{
    partial class CustomerNotesControl
    {
        /// <summary>
        /// NoInlining keeps this method as its own frame on call stacks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetLocalizedString(int id)
        {
            return (string)Resources2.ResourceStrings.gbj(id);
        }
    }
}

#pragma warning restore 1591
