/*
 * Shows a read-only black text box whose whole text setDebugText replaces with the string it is
 * given.
 */
using System.Windows.Forms;

namespace SELROMEX.P3D.SimConnectManaged
{
    public partial class SCwindow : Form
    {
        public SCwindow()
        {
            InitializeComponent();
        }

        public void setDebugText(string s)
        {
            rTbox.Text = s;
        }

    }
}
