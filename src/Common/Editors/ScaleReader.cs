namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A scale or batcher that a Device Manager reports: its state and last weight (grams).
    /// </summary>
    public class ScaleReader
    {
        /// <summary>The reference of the scale at the Device Manager.</summary>
        public string RefID { get; set; }

        /// <summary>The unit the scale weighs in.</summary>
        public string MU { get; set; }

        /// <summary>The computer of the scale.</summary>
        public string PCID { get; set; }

        /// <summary>The name of the scale.</summary>
        public string Name { get; set; }

        /// <summary>The state: 1 stable, 2 unstable, 3 overload, 4-10 batcher states, 100 improper, 0 unknown, -1 disconnected.</summary>
        public int Stability { get; set; }

        /// <summary>The weight in grams (-1: a batcher).</summary>
        public decimal Weight { get; set; }

        /// <summary>The weight a batcher delivered, in grams.</summary>
        public decimal DeliveryWeight { get; set; }

        /// <summary>The storage a batcher delivers from.</summary>
        public int StorageID { get; set; }

        /// <summary>True when the batcher's PLC runs.</summary>
        public bool PLCStarted { get; set; }

        /// <summary>The quantity a batcher's order asks for.</summary>
        public decimal DefaultOrderQuantity { get; set; }

        /// <summary>True when the scale weighs a vehicle in parts.</summary>
        public bool SplitWeighing { get; set; }
    }
}
