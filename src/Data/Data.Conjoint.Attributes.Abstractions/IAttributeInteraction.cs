namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// An interaction between two attributes.
    /// </summary>
    public interface IAttributeInteraction
    {
        /// <summary>
        /// Index of the first attribute.
        /// </summary>
        int Attribute1 { get; }

        /// <summary>
        /// Index of the second attribute.
        /// </summary>
        int Attribute2 { get; }
    }
}
