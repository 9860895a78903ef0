using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Files.Writers.Conjoint.LegacyHbu.Tests
{
    /// <summary>
    /// A small attribute model for the tests, as a caller of the writer would hand one in.
    /// </summary>
    public class TestAttributeModel : List<IAttribute>, IAttributeModel
    {
        /// <inheritdoc />
        public IReadOnlyList<AttributeCodingMethod> AttributeCodingMethods { get; set; }

        /// <inheritdoc />
        public IReadOnlyList<IAttributeInteraction> Interactions { get; set; }
    }

    /// <summary>
    /// An attribute of the test model.
    /// </summary>
    public class TestAttribute : List<IAttributeLevel>, IAttribute
    {
        /// <summary>
        /// Create an attribute with its levels.
        /// </summary>
        /// <param name="label">Attribute label.</param>
        /// <param name="levels">Level labels.</param>
        public TestAttribute(string label, params string[] levels)
        {
            // Label has no setter, so it is fixed at construction.
            Label = label;
            // Levels keep the order given, and that order sets their indices and the order of
            // their labels in the file.
            AddRange(levels.Select(x => new TestLevel { Label = x }));
        }

        /// <inheritdoc />
        public string Label { get; }
    }

    /// <summary>
    /// A level of a test attribute.
    /// </summary>
    public class TestLevel : IAttributeLevel
    {
        /// <inheritdoc />
        public string Label { get; set; }
    }

    /// <summary>
    /// An interaction of the test model.
    /// </summary>
    public class TestInteraction : IAttributeInteraction
    {
        /// <inheritdoc />
        public int Attribute1 { get; set; }

        /// <inheritdoc />
        public int Attribute2 { get; set; }
    }
}
