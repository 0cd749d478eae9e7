// Stand-in for the Calnoza library's BufferedPanel, which no package registry serves: a Panel
// that paints double-buffered.
using System.ComponentModel;
using System.Windows.Forms;

namespace Calnoza.WinForms.WinControls
{
    /// <summary>
    /// A double-buffered panel that adds itself to a container.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel(IContainer container)
        {
            container.Add(this);
            DoubleBuffered = true;
        }
    }
}
