using System;
using System.Drawing;
using System.Windows.Forms;
using MonitorControl;
using ValnoLio.Properties;
using _6LowAN_Demo_Kit;

namespace ValnoLio
{
    /// <summary>
    /// The main window: a header, the menus and the two views, Configuration and the monitor,
    /// hosted inside it. The views share one serial port object, handed over through their
    /// setCOMObject when the other view comes to the front.
    /// </summary>
    public class WSNDemoMain : Form
    {
        public Label lblHeader = new Label();
        private readonly MenuStrip MainMenu = new MenuStrip();
        private readonly ToolStripMenuItem ConfigurationMI = new ToolStripMenuItem("Configuration");
        private readonly ToolStripMenuItem MonitorMI = new ToolStripMenuItem("Monitor and Control");
        private readonly ToolStripMenuItem DemoMI = new ToolStripMenuItem("3-Node Demo");
        private readonly ToolStripMenuItem ExitMI = new ToolStripMenuItem("Exit");
        private readonly Panel ViewPanel = new Panel();
        private readonly Configuration configuration;
        private readonly MainFrm monitor;
        private Form activeView;

        public WSNDemoMain()
        {
            Text = "WSN Demo";
            ClientSize = new Size(980, 700);
            Icon = Resources.analog;
            ConfigurationMI.Name = "ConfigurationMI";
            MonitorMI.Name = "MonitorMI";
            DemoMI.Name = "DemoMI";
            ExitMI.Name = "ExitMI";
            ConfigurationMI.Click += (sender, e) => ShowForm();
            MonitorMI.Click += (sender, e) => ShowMonitor();
            DemoMI.Click += DemoMI_Click;
            ExitMI.Click += (sender, e) => Close();
            MainMenu.Items.AddRange(new ToolStripItem[] { ConfigurationMI, MonitorMI, DemoMI, ExitMI });
            PictureBox logo = new PictureBox();
            logo.Image = Resources.logo;
            logo.SetBounds(8, 28, 48, 40);
            lblHeader.Name = "lblHeader";
            lblHeader.Text = "WSN Demo";
            lblHeader.Font = new Font(Font.FontFamily, 16, FontStyle.Bold);
            lblHeader.SetBounds(64, 34, 700, 30);
            ViewPanel.SetBounds(0, 72, 980, 628);
            ViewPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.AddRange(new Control[] { ViewPanel, logo, lblHeader, MainMenu });
            MainMenuStrip = MainMenu;

            configuration = new Configuration(this);
            monitor = new MainFrm(this);
            ClientSize = new Size(Math.Max(configuration.Width, monitor.Width), ViewPanel.Top + Math.Max(configuration.Height, monitor.Height));
            foreach (Form view in new Form[] { configuration, monitor })
            {
                view.TopLevel = false;
                view.FormBorderStyle = FormBorderStyle.None;
                view.Dock = DockStyle.Fill;
                ViewPanel.Controls.Add(view);
            }
            activeView = configuration;
            configuration.Show();
        }

        public void EnableMenuOptions(bool Enable)
        {
            ConfigurationMI.Enabled = Enable;
            MonitorMI.Enabled = Enable;
            DemoMI.Enabled = Enable;
        }

        /// <summary>
        /// Brings the Configuration view to the front without a new scan; it takes the port over
        /// from the monitor when the monitor had it, and opens the selected device's port.
        /// </summary>
        public void ShowForm()
        {
            if (activeView == monitor)
            {
                ClosePort(monitor.ComDevice);
                configuration.ComDevice = configuration.setCOMObject(monitor.ComDevice);
                configuration.ReopenSelectedPort();
            }
            Activate(configuration);
        }

        /// <summary>
        /// Brings the monitor to the front with the port, which it opens after a new scan.
        /// </summary>
        public void ShowMonitor()
        {
            if (activeView == monitor)
                return;
            ClosePort(configuration.ComDevice);
            monitor.ComDevice = monitor.setCOMObject(configuration.ComDevice);
            Activate(monitor);
            monitor.USBDetected(true);
        }

        private void DemoMI_Click(object sender, EventArgs e)
        {
            ShowForm();
            _3_Node_Demo demo = _3_Node_Demo.Instance(configuration);
            demo.Show();
            demo.BringToFront();
        }

        private void Activate(Form View)
        {
            activeView = View;
            View.Show();
            View.BringToFront();
        }

        private static void ClosePort(TalbeRel.UARTComm Port)
        {
            if (Port.comPort != null)
                Port.comPort.Close();
        }

        /// <summary>
        /// Device arrival and removal reach only top-level windows; they go to the view in front.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            base.WndProc(ref message);
            if (message.Msg != Configuration.WM_DEVICECHANGE)
                return;
            int change = message.WParam.ToInt32();
            if (change == Configuration.DBT_DEVICEARRIVAL)
            {
                if (activeView == monitor)
                    monitor.USBDetected();
                else
                    configuration.USBDetected();
            }
            else if (change == Configuration.DBT_DEVICEREMOVECOMPLETE)
            {
                if (activeView == monitor)
                    monitor.USBRemoved();
                else
                    configuration.USBRemoved();
            }
        }
    }
}
