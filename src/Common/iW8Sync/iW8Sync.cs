using System;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronizes the weighings with the iW8 cloud.
    /// </summary>
    public class iW8Sync
    {
        /// <summary>Handles the progress of a synchronization.</summary>
        public delegate void EventHandler(int itemsTotal, int itemsCompleted);

        /// <summary>Raised while a synchronization runs.</summary>
        public event EventHandler ProgressChanged;

        /// <summary>Reads the cloud connection of a licence key; false when there is none.</summary>
        public bool InitializeConnectionStrings(string licenseKey)
        {
            throw new NotImplementedException();
        }

        /// <summary>True when the cloud databases must be provisioned.</summary>
        public bool ProvisioningNeeded()
        {
            throw new NotImplementedException();
        }

        /// <summary>Provisions the cloud databases and sets up the synchronization.</summary>
        public void SetupSyncAndProvisionDatabases()
        {
            throw new NotImplementedException();
        }

        /// <summary>Sets up the synchronization.</summary>
        public void SetupSync()
        {
            throw new NotImplementedException();
        }

        /// <summary>Synchronizes now.</summary>
        public void Sync()
        {
            throw new NotImplementedException();
        }
    }
}
