using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("557CB33F-450C-436e-975A-31B4FE3B91F3"), ComVisible(false)]
    public interface IStackPressureDropCalculation
    {
        /// <summary>
        /// Elements are stored until Calculate runs; Clear removes them so a new stack can be
        /// built.
        /// </summary>
        void AddElement(FlowElement Elem);     // store new element 

        void Calculate();                      // perform calculation

        void Clear();                          // clear stored pressure drop elements

    }
}
