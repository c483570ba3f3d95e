namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class holds the calculation(s) required for the stack pressure drop calculation. 
    /// The calculation takes one pass forward to estimate properties and one pass backwards to
    /// estimate pressures.
    /// This class has a private field mElements, which is of type, List&lt;FlowElement&gt;.
    /// Each flow element represents a flowing segment of the stack e.g. pipe with fittings,
    /// an orifice etc.
    /// Details are given in the functions.
    /// </summary>
    [Guid("6C65BEFA-9F1A-4132-BF90-15A383415243"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public class StackPressureDropCalculation : ObjectBase, IStackPressureDropCalculation
    {
        private System.Collections.Generic.List<FlowElement> mElements;

        public StackPressureDropCalculation()
        {
            this.CommonConstructor();
        }

        public StackPressureDropCalculation(string Name)
            : base(Name)
        {
            this.CommonConstructor();
        }

        ///<summary>
        ///Adds a flow element to the collection and ensures continuity.
        /// </summary>
        public void AddElement(FlowElement Elem)
        {
            if ((Elem is FlowExit || mElements.Count > 0))
            {
                mElements.Add(Elem);
                if (mElements.Count > 1)
                {
                    // Each new element's outlet is joined to the previous element's inlet, so the
                    // list runs from the exit back towards the source.
                    Elem.Connect(FlowElement.PortEnum.Outlet, mElements[mElements.Count - 2], FlowElement.PortEnum.Inlet);
                }
            }
        }

        /// <summary>
        /// Performs the complete flow calculation by performing one pass forward to estimate properties
        /// and one pass backwards to estimate pressures.
        /// </summary>
        public void Calculate()
        {
            int i = 0;
            int nCnt = 0;

            try
            {
                // An empty stack leaves all elements untouched.
                if (mElements.Count == 0)
                {
                    return;
                }

                nCnt = mElements.Count;
                // The list runs from the exit back to the source, so the property pass runs in
                // reverse order, from the source to the exit, and must finish before any pressure
                // is calculated.
                for (i = nCnt - 1; i >= 0; i--)
                {
                    mElements[i].ForwardPropertyCalculate();
                }

                // Pressure pass runs in list order, from the known exit pressure back to the source.
                for (i = 0; i < nCnt; i++)
                {
                    mElements[i].ReversePressureCalculate();
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Stack pressure drop calculation failed", ex);
            }
            return;
        }

        public void Clear()
        {
            mElements.Clear();
        }

        void CommonConstructor()
        {
            mElements = new System.Collections.Generic.List<FlowElement>();
        }
    }
}
