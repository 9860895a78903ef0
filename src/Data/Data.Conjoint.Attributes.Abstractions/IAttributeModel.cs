using System.Collections.Generic;

namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// The attributes of a conjoint study, with their codings and interactions.
    /// </summary>
    public interface IAttributeModel
    {
        /// <summary>
        /// Attribute count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The attribute at an index.
        /// </summary>
        /// <param name="index">Attribute index.</param>
        IAttribute this[int index] { get; }

        /// <summary>
        /// Coding method for each attribute.
        /// </summary>
        IReadOnlyList<AttributeCodingMethod> AttributeCodingMethods { get; }

        /// <summary>
        /// Interactions that are modeled.
        /// </summary>
        IReadOnlyList<IAttributeInteraction> Interactions { get; }
    }
}
