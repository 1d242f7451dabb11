namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A weight taken from a scale for an order (in the current unit).
    /// </summary>
    public class ScaleAquiredData
    {
        /// <summary>The weight in the current unit (-1: a batcher).</summary>
        public decimal Weight { get; set; }

        /// <summary>The reference of the scale.</summary>
        public string ScaleID { get; set; }

        /// <summary>The number the Device Manager gave the weighing.</summary>
        public string ScaleWeighingID { get; set; }

        /// <summary>The name of the scale.</summary>
        public string Name { get; set; }

        /// <summary>The unit of a batcher.</summary>
        public string MeasurementUnit { get; set; }

        /// <summary>True when the scale weighs a vehicle in parts.</summary>
        public bool SplitWeighing { get; set; }
    }
}
