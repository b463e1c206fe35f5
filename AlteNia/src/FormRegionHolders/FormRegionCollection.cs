#pragma warning disable 1591

namespace FormRegionHolders {
    
    
    /// <summary>
    /// Wraps the add-in's form regions and adds per-window lookups for Explorer and Inspector
    /// windows.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class FormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase {
        /// <summary>
        /// Initializes a new instance of the FormRegionCollection class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> o) : 
                base(o) {
        }
        
        /// <summary>
        /// Gets the form regions that were created for the specified Explorer window.
        /// </summary>
        internal global::FormRegionTypes.FormRegionSet this[Microsoft.Office.Interop.Outlook.Explorer window] {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Every read asks the add-in host again rather than caching, so the result
                // reflects the regions open in that window at the time of the call.
                return ((global::FormRegionTypes.FormRegionSet)(((Microsoft.Office.Tools.Outlook.OutlookAddInBase)(GetAddIn())).GetFormRegions(window, GetTypeFromHandle(typeof(global::FormRegionTypes.FormRegionSet).TypeHandle))));
            }
        }
        
        /// <summary>
        /// Gets the form regions that were created for the specified Inspector window.
        /// </summary>
        internal global::FormRegionTypes.FormRegionSet this[Microsoft.Office.Interop.Outlook.Inspector window] {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Same lookup as the Explorer indexer, applied to an Inspector window.
                return ((global::FormRegionTypes.FormRegionSet)(((Microsoft.Office.Tools.Outlook.OutlookAddInBase)(GetAddIn())).GetFormRegions(window, GetTypeFromHandle(typeof(global::FormRegionTypes.FormRegionSet).TypeHandle))));
            }
        }
       
        #pragma warning disable 1591
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAddIn() {
            return global::AddInGlobals.Globals.ThisAddIn;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle o) {
            return System.Type.GetTypeFromHandle(o);
        }
    }
}

#pragma warning restore 1591
