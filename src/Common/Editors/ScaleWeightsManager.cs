using System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Hands the weights of the scales to the order editors: a weight the user picks in the Scales window goes
    /// to the active order editor.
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
            m_Manager.WeightAquired += Manager_WeightAquired;
        }

        /// <summary>The source of the weights.</summary>
        internal IScaleWeightsManager Source
        {
            get { return m_Manager; }
        }

        private void Manager_WeightAquired(object sender, EventArgs e)
        {
            ScaleReader scale = sender as ScaleReader;
            if (scale == null || EDLibrary.ScaleWeightsManager != this || EDLibrary.EditedOrdersCollections == null)
                return;
            MainOrderEditor editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
            if (editor != null)
                editor.EditorControl.TakeWeight(m_Manager.GetScaleAquiredData(scale));
        }
    }
}
