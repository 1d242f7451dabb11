// Stand-in of the TelreTia updater program. TelreTia starts it as
//   TelreTia.Common.Updater.exe "<program>" "<updates address>" <process id> <version> <silent>
// It reads the newest version from <updates address>/version.txt, compares it with the running version and reports
// the result (or why the address cannot be reached); it installs nothing.
using System;
using System.Net;
using System.Windows.Forms;

static class Updater
{
    [STAThread]
    static void Main(string[] args)
    {
        string report;
        try
        {
            string url = args[1].TrimEnd('/') + "/version.txt";
            Version newest;
            using (WebClient client = new WebClient())
                newest = new Version(client.DownloadString(url).Trim());
            report = newest > new Version(args[3])
                ? args[0] + ": version " + newest + " is available at " + args[1] + " (this is " + args[3] + ")."
                : args[0] + " " + args[3] + " is up to date.";
        }
        catch (Exception ex)
        {
            report = "The updates cannot be checked: " + ex.Message;
        }
        Console.WriteLine(report);
        if (args.Length < 5 || args[4] != "true")
            MessageBox.Show(report, "TelreTia updater");
    }
}
