using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;

namespace BRASATEC.Data.Conjoint.Attributes.Core.Extensions
{
    /// <summary>
    /// Extensions for <see cref="IAttributeModel"/>.
    /// </summary>
    public static class AttributeModelExtensions
    {
        /// <summary>
        /// Get the number of design parameters that an attribute takes.
        /// </summary>
        /// <param name="model">The attribute model.</param>
        /// <param name="attribute">Attribute index.</param>
        /// <param name="continuousCodingMethod">How continuous attributes are coded.</param>
        /// <param name="allLevels">True to count every level of a part-worth attribute, false to leave one out.</param>
        /// <returns>The parameter count.</returns>
        public static int GetCodedParameterCount(this IAttributeModel model, int attribute, VariableCodingMethod continuousCodingMethod, bool allLevels)
        {
            // The codings list is indexed by attribute, so it needs one entry for every attribute.
            switch (model.AttributeCodingMethods[attribute])
            {
                case AttributeCodingMethod.Ignored:
                    return 0;
                // Continuous coded as a value has one parameter, otherwise it is coded like a part-worth
                case AttributeCodingMethod.Continuous when continuousCodingMethod == VariableCodingMethod.Continuous:
                    return 1;
                // Continuous under any coding method other than Continuous falls through to
                // part-worth counting. The guarded case above must stay first.
                case AttributeCodingMethod.Continuous:
                case AttributeCodingMethod.PartWorth:
                    // Three levels give 3 with allLevels and 2 without.
                    return allLevels ? model[attribute].Count : model[attribute].Count - 1;
                // Vector codings have one parameter
                default:
                    // Linear lands here, along with any coding not named above.
                    return 1;
            }
        }
    }
}
