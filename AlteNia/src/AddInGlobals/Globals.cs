#pragma warning disable 1591

namespace AddInGlobals {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    internal sealed partial class Globals {
        
        /// <summary>
        /// Holds the add-in object; assigned once through the ThisAddIn setter and read back
        /// through a cast, so any other type stored here makes the getter throw.
        /// </summary>
        private static object addIn;
        
        private static object factory;
        
        private static object ribbons;
        
        private static object formRegions;
        
        /// <summary>
        /// The constructor is private, so instances come only from code that can reach it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Globals() {
        }
        
        /// <summary>
        /// Gets the ThisAddIn instance for this add-in.
        /// </summary>
        internal static global::ValsaLin.OutlookAddin.ThisAddIn ThisAddIn {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((global::ValsaLin.OutlookAddin.ThisAddIn)(addIn));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Write-once rule: the first assignment wins and any later assignment, even of the
                // same object, throws NotSupportedException.
                if ((addIn == null)) {
                    addIn = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        /// Gets a Factory instance that can be used to create objects in the Microsoft.Office.Tools.Outlook namespace.
        /// </summary>
        internal static Microsoft.Office.Tools.Outlook.Factory OutlookFactory {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((Microsoft.Office.Tools.Outlook.Factory)(factory));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Same write-once rule as ThisAddIn: a second assignment throws, so the factory
                // must be set exactly once before Ribbon is first read.
                if ((factory == null)) {
                    factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        /// The same factory as OutlookFactory, under the name ThisAddIn asks for it by.
        /// </summary>
        internal static Microsoft.Office.Tools.Outlook.Factory GetOutlookFactory() {
            return OutlookFactory;
        }
        
        /// <summary>
        /// Gets the collection of ribbons that have been created so far.
        /// </summary>
        internal static global::App.Ribbons.OutlookRibbons Ribbon {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Created lazily on first read; if the factory has not been set yet,
                // ToRibbonFactory receives null and the call on it fails, so Ribbon must not be
                // read before OutlookFactory is assigned.
                if ((ribbons == null)) {
                    ribbons = new global::App.Ribbons.OutlookRibbons(((Microsoft.Office.Tools.Ribbon.RibbonFactory)(ToRibbonFactory(factory))));
                }
                return ((global::App.Ribbons.OutlookRibbons)(ribbons));
            }
        }
        
        /// <summary>
        /// Gets the collection of form regions that have been created so far for Explorer and Inspector windows.
        /// </summary>
        internal static global::FormRegionHolders.FormRegionCollection FormRegions {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Created lazily on first read and then cached; it depends on ThisAddIn already
                // being set, because GetAddInHost returns that instance.
                if ((formRegions == null)) {
                    formRegions = new global::FormRegionHolders.FormRegionCollection(((Microsoft.Office.Tools.Outlook.OutlookAddInBase)(GetAddInHost())).GetFormRegions());
                }
                return ((global::FormRegionHolders.FormRegionCollection)(formRegions));
            }
        }
       
        #pragma warning disable 1591
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToRibbonFactory(object o) {
            // Expects a Microsoft.Office.Tools.Factory; any other object fails the cast with
            // InvalidCastException.
            return ((Microsoft.Office.Tools.Factory)(o)).GetRibbonFactory();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAddInHost() {
            return ThisAddIn;
        }
        
        #pragma warning restore 1591
    }
}

#pragma warning restore 1591
