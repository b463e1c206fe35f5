// Stand-in for the office add-in runtime (Microsoft.Office.Tools.*, the "VSTO" runtime): the
// add-in base class, its factory, custom task panes and form-region collections, as plain classes
// with the members the e-mail add-in uses, plus the three calls through which the host
// starts an add-in, asks it for its ribbon and shuts it down.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }

        public int Index { get; }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
    }
}

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() { return ribbonFactory; }
    }

    public class CustomTaskPaneCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    // The store of an add-in's cached data; an add-in of the e-mail client has none.
    public class CachedDataHost
    {
        public bool IsCacheInitialized { get { return false; } }
        public void FillCachedData(object component) { }
        public void StartCaching(object component, string propertyName) { }
        public void StopCaching(object component, string propertyName) { }
        public bool IsCached(object component, string propertyName) { return false; }
        public bool NeedsFill(object component, string propertyName) { return false; }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory : Microsoft.Office.Tools.Factory
    {
        public Microsoft.Office.Tools.CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new Microsoft.Office.Tools.CustomTaskPaneCollection();
        }
    }

    public interface IFormRegion
    {
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }

    // The add-in: the host hands it the factory and a service provider that gives the host's
    // items (the e-mail client's Application) by type; Start, RequestRibbon and Stop are the
    // host's calls.
    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected Microsoft.Office.Tools.CachedDataHost DataHost { get { return null; } }

        public void Start()
        {
            Initialize();
            InitializeDataBindings();
            FinishInitialization();
        }

        public Microsoft.Office.Core.IRibbonExtensibility RequestRibbon() { return CreateRibbonExtensibilityObject(); }

        public void Stop() { OnShutdown(); }

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }

        protected void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        protected T GetHostItem<T>(Type type, string primaryCookie) { return (T)serviceProvider.GetService(type); }

        protected void BeginInit() { }
        protected void EndInit() { }

        // The add-in has no form regions: empty collections.
        public IList<IFormRegion> GetFormRegions() { return new List<IFormRegion>(); }

        public object GetFormRegions(object window, Type formRegionCollectionType)
        {
            return Activator.CreateInstance(formRegionCollectionType, new List<IFormRegion>());
        }
    }
}
