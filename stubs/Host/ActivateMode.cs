// Host activate: shows the activation dialog (EllaRen.ActivationForm), as a program
// that uses it would. The licence server stand-in refuses every activation.
using System.Windows.Forms;

namespace Host
{
    static class ActivateMode
    {
        public static int Run()
        {
            Application.EnableVisualStyles();
            using (var form = new EllaRen.ActivationForm())
            {
                form.ShowDialog();
            }
            return 0;
        }
    }
}
