using System;

namespace Flaresim
{
    /// <summary>
    /// Flow regime codes stored in fswTip._isCritical (and the file's IsCritical element).
    /// </summary>
    public static class calcscheme
    {
        public static class ChokeTypeEnum
        {
            /// <summary>
            /// These are plain int constants, not an enum, so any int can be assigned; values
            /// outside 0 to 2 are not rejected here.
            /// </summary>
            public const int ChokeSubCritical = 0;
            public const int ChokeCritical = 1;
            public const int ChokeUnknown = 2;
        }
    }

    /// <summary>
    /// Case-study variable argument types, in the order of csVarTypeEnum.
    /// </summary>
    public enum ArgType
    {
        /// <summary>
        /// Each member takes its value from csVarTypeEnum, so casting between the two enums keeps
        /// the meaning.
        /// </summary>
        DOUBLE = csVarTypeEnum.csvtDNum,
        INTEGER = csVarTypeEnum.csvtINum,
        STRING = csVarTypeEnum.csvtStrVal,
        BOOLEAN = csVarTypeEnum.csvtBoolVal
    }

    /// <summary>
    /// Columns of the tip's noise method grid: column 0 labels, 1 units or choices, 2 values.
    /// </summary>
    public enum NoiseInputCols
    {
        /// <summary>
        /// The values are grid column indices; column 0 has no member.
        /// </summary>
        Name = 1,
        Value = 2
    }

    /// <summary>
    /// Columns of the combustion noise spectrum grid.
    /// </summary>
    public enum NoiseCurveCols
    {
        Frequency = 0,
        Noise = 1
    }

    /// <summary>
    /// Columns of the DP curve method grid: column 0 is hidden, 1 holds the labels.
    /// </summary>
    public enum DPCurveMethodCols
    {
        /// <summary>
        /// Column indices; column 0 has no member.
        /// </summary>
        Default = 1,
        Value = 2,
        User = 3
    }

    /// <summary>
    /// Rows of the DP curve method grid, below the header row.
    /// </summary>
    public enum DPCurveMethodRows
    {
        /// <summary>
        /// Row indices counting the header row as 0; inserting a row means renumbering every member
        /// below it.
        /// </summary>
        FlowBasisUsed = 1,
        DataTypeUsed = 2,
        ReferenceMw = 3,
        ReferenceT = 4,
        FlowBasis = 5,
        InterpolationBasis = 6
    }

    /// <summary>
    /// Columns of the DP curve data grid.
    /// </summary>
    public enum DPCurveDataCols
    {
        Number = 0,
        Flow = 1,
        Upstream = 2,
        Downstream = 3
    }

    /// <summary>
    /// Rows of the DP curve data grid: row 0 titles, row 1 units, data from row 2.
    /// </summary>
    public enum DPCurveDataRows
    {
        /// <summary>
        /// Only the units row is named; data rows are reached by offset from it.
        /// </summary>
        Units = 1
    }
}
