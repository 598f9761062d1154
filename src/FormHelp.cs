/*
 * Help dialog whose label text and layout come from InitializeComponent.
 */
using System.Windows.Forms;

namespace camera
{
    public partial class FormHelp : Form
    {
        public FormHelp()
        {
            InitializeComponent();
        }
    }
}
