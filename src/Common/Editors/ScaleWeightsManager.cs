using System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Hands the weights of the scales to the order editors.
    /// </summary>
    public class ScaleWeightsManager
    {
        private readonly IScaleWeightsManager m_Manager;

        /// <summary>
        /// A manager over a source of weights (the Scales window).
        /// </summary>
        public ScaleWeightsManager(IScaleWeightsManager manager)
        {
            m_Manager = manager;
        }

        /// <summary>The source of the weights.</summary>
        internal IScaleWeightsManager Source
        {
            get { return m_Manager; }
        }
    }
}
