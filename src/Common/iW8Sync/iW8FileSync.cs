using System;

using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronizes the pictures of the weighings with the iW8 cloud.
    /// </summary>
    public class iW8FileSync
    {
        /// <summary>True when the company's cloud container exists.</summary>
        public bool CloudContainerExist()
        {
            throw new NotImplementedException();
        }

        /// <summary>Creates the company's cloud container.</summary>
        public void CreateCloudContainer()
        {
            throw new NotImplementedException();
        }

        /// <summary>Synchronizes every picture.</summary>
        public void SyncFiles()
        {
            throw new NotImplementedException();
        }

        /// <summary>Synchronizes the pictures of an order.</summary>
        public void SyncFiles(Order order)
        {
            throw new NotImplementedException();
        }
    }
}
