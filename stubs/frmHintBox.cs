// Stand-in for the Calnoza library's frmHintBox, which no package registry serves: a small
// borderless form that shows a hint without taking the focus.
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms.WinControls
{
    /// <summary>
    /// A borderless window showing one hint text.
    /// </summary>
    public class frmHintBox : Form
    {
        private Label _Text;

        public frmHintBox()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = SystemColors.Info;
            _Text = new Label();
            _Text.AutoSize = true;
            _Text.Padding = new Padding(3);
            _Text.ForeColor = SystemColors.InfoText;
            Controls.Add(_Text);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows text at position, given in control's client coordinates, sized to the text.
        /// </summary>
        public void ShowHint(Control control, Point position, string text)
        {
            _Text.Text = text;
            Location = control.PointToScreen(position);
            ClientSize = _Text.PreferredSize;
            Show();
        }
    }
}
