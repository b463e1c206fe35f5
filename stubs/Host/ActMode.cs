// Host act: the CRM host's part. Opens its main window on the sample database, creates every
// IPlugin class found in GALVONIX.dll and calls OnLoad, logs the sample user on (AfterLogon),
// loads the contact views (ViewLoaded), then runs the window's message loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.UI;

namespace Host
{
    static class ActMode
    {
        public static int Run()
        {
            Application.EnableVisualStyles();
            var app = new ActApplication();
            var plugins = new List<IPlugin>();
            foreach (Type type in Assembly.Load("GALVONIX").GetTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
            {
                var plugin = (IPlugin)Activator.CreateInstance(type);
                plugin.OnLoad(app);
                plugins.Add(plugin);
            }
            app.Show();
            app.LogOn("ActSample", "mhale", "");
            app.UIContactManager.ShowListView();
            app.UIContactManager.ShowDetailView();
            Application.Run(app);
            foreach (IPlugin plugin in plugins)
                plugin.OnUnLoad();
            return 0;
        }
    }
}
