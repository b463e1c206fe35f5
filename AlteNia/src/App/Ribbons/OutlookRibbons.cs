#pragma warning disable 1591

namespace App.Ribbons {
    
    
    /// <summary>
    /// The collection of the add-in's designer ribbons (Globals.Ribbon); the add-in has none, its
    /// ribbon is the XML one that ThisAddIn.CreateRibbonExtensibilityObject hands out.
    /// </summary>
    internal sealed partial class OutlookRibbons {
        
        internal OutlookRibbons(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) {
        }
    }
}

#pragma warning restore 1591
