using System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// A source of the weights of the scales (the Scales window).
    /// </summary>
    public interface IScaleWeightsManager
    {
        /// <summary>Raised when the user picked a weight (sender: the scale, or null when cancelled).</summary>
        event EventHandler WeightAquired;

        /// <summary>The weight of the one stable scale, or null when the user has to choose.</summary>
        ScaleAquiredData GetScaleAquiredData();

        /// <summary>The weight of a scale by name.</summary>
        ScaleAquiredData GetScaleAquiredData(string scaleName);

        /// <summary>The weight of a scale.</summary>
        ScaleAquiredData GetScaleAquiredData(ScaleReader stabileScale);
    }
}
