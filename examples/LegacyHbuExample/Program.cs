using System.Collections.Generic;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Files.Writers.Conjoint.LegacyHbu;

namespace BRASATEC.LegacyHbuExample
{
    /// <summary>
    /// Writes a small BETA file: a part-worth brand, a linear price, their interaction and a none option.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point.
        /// </summary>
        /// <param name="args">The output file name.</param>
        public static void Main(string[] args)
        {
            // List order gives the attribute indices that the codings and interactions refer to.
            var model = new ExampleModel
            {
                new ExampleAttribute { Label = "Brand", Levels = { new ExampleLevel { Label = "Alpha" }, new ExampleLevel { Label = "Beta" }, new ExampleLevel { Label = "Gamma" } } },
                new ExampleAttribute { Label = "Price", Levels = { new ExampleLevel { Label = "$10" }, new ExampleLevel { Label = "$20" }, new ExampleLevel { Label = "$30" } } }
            };
            // One coding per attribute, in the same order as the attributes.
            model.AttributeCodingMethods = new[] { AttributeCodingMethod.PartWorth, AttributeCodingMethod.Linear };
            // Indices 0 and 1 name Brand and Price by position.
            model.Interactions = new[] { new ExampleInteraction { Attribute1 = 0, Attribute2 = 1 } };

            // args[0] is the output path. An existing file there is overwritten.
            using (var writer = new LegacyUtilityFileWriter(args[0]))
            {
                // The header lines come before the respondent lines. True adds the none option,
                // one parameter and a NONE label.
                writer.WriteHeader(model, true);
                // Eight values: Brand 3, Price 1, Brand×Price 3×1, and none 1. A fit of 0.712 is
                // written as 712.
                writer.WriteRespondent(1, 0.712, true, new[] { 0.52, -0.11, -0.41, -1.25, 0.08, -0.02, -0.06, -0.9 });
                // A negative fit is written as -1.
                writer.WriteRespondent(2, -1, true, new[] { -0.3, 0.45, -0.15, -0.8, 0.0, 0.12, -0.12, 1.1 });
            }
        }
    }

    /// <summary>
    /// The attribute model, a list of attributes.
    /// </summary>
    public class ExampleModel : List<IAttribute>, IAttributeModel
    {
        /// <inheritdoc />
        public IReadOnlyList<AttributeCodingMethod> AttributeCodingMethods { get; set; }

        /// <inheritdoc />
        public IReadOnlyList<IAttributeInteraction> Interactions { get; set; }
    }

    /// <summary>
    /// An attribute with its levels.
    /// </summary>
    public class ExampleAttribute : IAttribute
    {
        /// <summary>
        /// The levels.
        /// </summary>
        public List<ExampleLevel> Levels { get; } = new List<ExampleLevel>();

        /// <inheritdoc />
        public string Label { get; set; }

        /// <inheritdoc />
        public int Count => Levels.Count;

        /// <inheritdoc />
        public IAttributeLevel this[int index] => Levels[index];
    }

    /// <summary>
    /// A level of an attribute.
    /// </summary>
    public class ExampleLevel : IAttributeLevel
    {
        /// <inheritdoc />
        public string Label { get; set; }
    }

    /// <summary>
    /// An interaction between two attributes.
    /// </summary>
    public class ExampleInteraction : IAttributeInteraction
    {
        /// <inheritdoc />
        public int Attribute1 { get; set; }

        /// <inheritdoc />
        public int Attribute2 { get; set; }
    }
}
