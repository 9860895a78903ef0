namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// A level of a conjoint attribute.
    /// </summary>
    public interface IAttributeLevel
    {
        /// <summary>
        /// Level label.
        /// </summary>
        string Label { get; }
    }
}
