/*
 * Holds one filter condition as three plain strings (a field name, a comparison operator and a
 * value), with no parsing or checking of them here.
 */
using System.Runtime.CompilerServices;

namespace GALVONIX
{
    public class CustomFilterCriteria
    {
        public string FieldName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ComparisonOperator { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Value { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// All three properties stay null until a caller sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomFilterCriteria()
        {
        }
    }
}
