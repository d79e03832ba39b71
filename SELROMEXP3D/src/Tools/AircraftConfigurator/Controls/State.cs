/*
 * Mouse interaction states of a control: idle, hovered, or pressed.
 */
using System.Windows.Forms;

namespace SELROMEX.P3D.Tools.AircraftConfigurator.Controls
{
    enum State { Normal = 0, MouseOver = 2, MouseDown = 3 };

}
