namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// A conjoint attribute and its levels.
    /// </summary>
    public interface IAttribute
    {
        /// <summary>
        /// Attribute label.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Level count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The level at an index.
        /// </summary>
        /// <param name="index">Level index.</param>
        IAttributeLevel this[int index] { get; }
    }
}
