#pragma warning disable 1591

namespace FormRegionTypes {
    
    
    /// <summary>
    /// A collection of form regions.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class FormRegionSet : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase {
        /// <summary>
        /// Initializes a new instance of the FormRegionSet class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormRegionSet(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> o) : 
                base(o) {
        }
    }
}

#pragma warning restore 1591
