// Stand-in of a web browser. TelreTia starts it as IExplore.exe <address> (web reports), and xdg-open starts it for the
// web addresses the program opens when BROWSER points at it (mono IExplore.exe). It shows the address it was given and
// the text of the page fetched from it, or why the page could not be fetched.
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

static class Browser
{
    [STAThread]
    static void Main(string[] args)
    {
        string address = args.Length > 0 ? args[0] : string.Empty;
        string page;
        try
        {
            using (WebClient client = new WebClient())
                page = client.DownloadString(address);
        }
        catch (Exception ex)
        {
            page = "The page cannot be shown: " + ex.Message;
        }
        Form window = new Form { Text = address, Size = new Size(800, 600) };
        window.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = page });
        window.Controls.Add(new TextBox { ReadOnly = true, Dock = DockStyle.Top, Text = address });
        Application.Run(window);
    }
}
