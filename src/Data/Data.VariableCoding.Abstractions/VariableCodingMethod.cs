namespace BRASATEC.Data.VariableCoding.Abstractions
{
    /// <summary>
    /// How a variable is coded into design columns.
    /// </summary>
    public enum VariableCodingMethod
    {
        /// <summary>
        /// One column holding the value.
        /// </summary>
        Continuous,

        /// <summary>
        /// One column per level.
        /// </summary>
        Indicator
    }
}
