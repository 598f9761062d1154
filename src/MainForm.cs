/*
 * Main window: hosts one DevControl, connects and starts it once shown, and stops it on closing.
 */
using System;
using System.Windows.Forms;

namespace camera
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            // Kept only through MqttComm.instance, which its constructor sets.
            new MqttComm(devControl);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            devControl.connect();
            devControl.start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            devControl.stop();
        }
    }
}
