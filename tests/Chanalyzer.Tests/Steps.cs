using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Chanalyzer;

namespace Chanalyzer.Tests
{
    // What a user does to the main window: pick a menu item, answer the messages it shows.
    static class Steps
    {
        public static ToolStripItem MenuItem(Form form, string text)
        {
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).Single(item => item.Text == text);
        }

        // Runs act, closing every window but the main one that shows meanwhile; returns the title
        // of the last one closed, or null if none showed.
        public static string ClosingMessages(Action act)
        {
            string shown = null;
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList())
                {
                    shown = box.Text;
                    box.Close();
                }
            };
            closer.Start();
            act();
            closer.Stop();
            return shown;
        }

        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }
    }
}
