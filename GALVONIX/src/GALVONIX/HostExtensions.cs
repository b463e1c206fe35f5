using System.Collections.Generic;
using System.Windows.Forms;
using Act.Framework.Teams;
using Act.UI;

namespace GALVONIX
{
    /// <summary>
    /// The host program as the plug-in's forms reach it.
    /// </summary>
    public static class HostExtensions
    {
        /// <summary>
        /// The host's application window, which loaded the plug-in.
        /// </summary>
        public static object FindApplication(this Control control)
        {
            return ActApplication.Instance;
        }

        /// <summary>
        /// Every team of the database the user is logged on to.
        /// </summary>
        public static IEnumerable<Team> GetAllTeams(this ActApplication application)
        {
            return application.ActFramework.Teams.GetTeams();
        }
    }
}
