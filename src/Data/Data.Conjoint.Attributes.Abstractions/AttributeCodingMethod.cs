namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// How an attribute is coded in the design.  Vector codings with one parameter stand between <see cref="PartWorth"/> and <see cref="Continuous"/>.
    /// </summary>
    public enum AttributeCodingMethod
    {
        /// <summary>
        /// The attribute is not modeled.
        /// </summary>
        Ignored,

        /// <summary>
        /// One parameter per level.
        /// </summary>
        PartWorth,

        /// <summary>
        /// One parameter for the whole attribute.
        /// </summary>
        Linear,

        /// <summary>
        /// The attribute holds a continuous value.
        /// </summary>
        Continuous
    }
}
