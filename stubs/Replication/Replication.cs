// Stand-in of the TelreTia replication program (replication of the weighing database with a central database).
// TelreTia starts it without arguments for the replication tools and with "all v" to synchronize. There is no
// central database here: it reports the subscriptions it finds (subscriptions.xsd beside it) and what was asked.
using System;
using System.IO;
using System.Windows.Forms;

static class Replication
{
    [STAThread]
    static void Main(string[] args)
    {
        string subscriptions = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "subscriptions.xsd");
        string report = (args.Length == 0 ? "Replication tools" : "Synchronize " + string.Join(" ", args)) + ": "
            + (File.Exists(subscriptions) ? "subscriptions in " + subscriptions : "no subscriptions (" + subscriptions + " is missing)")
            + "; no central database is reachable from this machine.";
        Console.WriteLine(report);
        MessageBox.Show(report, "TelreTia replication");
    }
}
