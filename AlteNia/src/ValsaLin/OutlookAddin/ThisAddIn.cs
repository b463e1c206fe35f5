using AddInGlobals;
using Keystroke.Utilities.Outlook;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LogLevel = Keystroke.Utilities.LogLevel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ValsaLin.OutlookAddin
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        internal Outlook.Application Application;

        private static Outlook.Application _outlookApplication = null;
        public static string filePath = null;
        public static string cLicUrl = null;

        private static bool DirectoryHasFiles(string path)
        {
            return Directory.GetFiles(path).Any();
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
        }

        private void ReloadWithNewBase()
        {
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// converts string to double and extract major version.
        /// </summary>
        private double GetOutlookMajorVersion()
        {
            try
            {
                return Double.Parse(_outlookApplication.Version.Split('.')[0]);
            }
            catch { }
            return 0.0;
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            try
            {

                var appDataDir = Environment.GetEnvironmentVariable("APPDATA");
                var filePath = string.Empty;

                //This resolver ensures plugin ribbons will load the right version of the framework dlls.
                ResolveEventHandler resolver = new ResolveEventHandler(delegate (object s, ResolveEventArgs args)
                {
                    var name = new AssemblyName(args.Name);
                    //The dlls are placed in a directory somewhere in appdata.
                    if (name.Name == "Act.Framework" || name.Name == "ASSEMBLY_NAME_2" || name.Name == "ASSEMBLY_NAME_3")
                    {
                        filePath = Path.Combine(appDataDir, "EllaRenUtil" + name.Name);
                        foreach (var dir in Directory.GetDirectories(filePath))
                        {
                            if (DirectoryHasFiles(dir))
                            {
                                filePath = Path.Combine(filePath, dir);
                                break;
                            }
                        }
                        filePath = Path.Combine(filePath, name.Name + ".dll");
                        return Assembly.LoadFrom(filePath);
                    }
                    return null;
                });

                AppDomain.CurrentDomain.AssemblyResolve += resolver;

                _outlookApplication = Application;
                Globals.ThisAddIn.Application = _outlookApplication;

                ReloadWithNewBase();
            }
            catch (Exception ex)
            {
                Logger.GetInstance.LogAndPrompt("Error setting base URL" + ex.ToString(), LogLevel.ERROR);
            }

            return new Ribbon1();
        }

        #region ⇓⇓⇓ Automatically-generated code ⇓⇓⇓

        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.OutlookFactory = factory;
        }

        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Outlook.Application>(typeof(Outlook.Application), "HOST_ITEM_NAME");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void FinishInitialization()
        {
            this.InternalStartup();
            this.OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void BindToData()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string propertyName)
        {
            this.DataHost.StartCaching(this, propertyName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string propertyName)
        {
            this.DataHost.StopCaching(this, propertyName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string propertyName)
        {
            return this.DataHost.IsCached(this, propertyName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void BeginInitialization()
        {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeControls()
        {
            this.CustomTaskPanes = Globals.GetOutlookFactory().CreateCustomTaskPaneCollection(null, null, "TASK_PANES_NAME", "TASK_PANES_NAME", this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeComponents()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string propertyName)
        {
            return this.DataHost.NeedsFill(this, propertyName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void OnShutdown()
        {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion ⇑⇑⇑ Automatically-generated code ⇑⇑⇑
    }
}
