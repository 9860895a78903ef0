/*
 * Tests of the legacy utility file writer, each writing to a temp file and comparing its lines
 * with the exact expected text. The array overload and the model overload of WriteHeader must both
 * produce the count line, the coding matrix and the labels. The array overload rejects continuous
 * codings, while the model overload writes them as part-worths.
 */
using System;
using System.IO;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using Xunit;

namespace BRASATEC.Files.Writers.Conjoint.LegacyHbu.Tests
{
    /// <summary>
    /// Tests of <see cref="LegacyUtilityFileWriter"/>, each through a real temp file.
    /// </summary>
    public class LegacyUtilityFileWriterTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and xUnit builds a new instance for each test, so
        /// every test gets its own path, which Dispose then deletes.
        /// </summary>
        private readonly string _path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void CreateOverwritesTheFile()
        {
            File.WriteAllText(_path, "old content");

            using (new LegacyUtilityFileWriter(_path))
            {
            }

            // Opening the writer alone must truncate the file.
            Assert.Empty(File.ReadAllText(_path));
        }

        [Fact]
        public void WriteHeaderFromArrays()
        {
            using (var writer = new LegacyUtilityFileWriter(_path))
            {
                writer.WriteHeader(
                    3,
                    new[] { 3, 3, 2 },
                    new[] { AttributeCodingMethod.PartWorth, AttributeCodingMethod.Linear, AttributeCodingMethod.Ignored },
                    new[] { new[] { 0, 1 } },
                    true,
                    new[] { "A", "B", "C", "Price", "A x Price", "B x Price", "C x Price" });
            }

            // Parameter count: the part-worth attribute with all 3 levels gives 3, linear 1,
            // ignored 0, the interaction 3 times 1, and none 1, for 8. The rows after the level
            // counts form a symmetric matrix with 1 for part-worth, -1 for linear and 0 for
            // ignored on the diagonal, and 1 off the diagonal where two attributes interact.
            Assert.Equal(
                new[] { "3 1 8 1 1", "3 3 2", " 1 1 0", " 1 -1 0", " 0 0 0", "1 1 A", "1 2 B", "1 3 C", "2 1 Price", "A x Price", "B x Price", "C x Price", "NONE" },
                File.ReadAllLines(_path));
        }

        [Fact]
        public void WriteHeaderFromModel()
        {
            var model = new TestAttributeModel
            {
                new TestAttribute("Brand", "A", "B"),
                new TestAttribute("Price", "$1", "$2", "$3"),
                new TestAttribute("Color", "Red", "Blue")
            };
            model.AttributeCodingMethods = new[] { AttributeCodingMethod.PartWorth, AttributeCodingMethod.Linear, AttributeCodingMethod.PartWorth };
            model.Interactions = new[] { new TestInteraction { Attribute1 = 0, Attribute2 = 1 }, new TestInteraction { Attribute1 = 0, Attribute2 = 2 } };

            using (var writer = new LegacyUtilityFileWriter(_path))
            {
                writer.WriteHeader(model, false);
            }

            // Even without a none option, every part-worth level is counted: 2 + 1 + 2 + 2 + 4 =
            // 11. Interaction labels pair each level of the first attribute with each of the
            // second, with the first attribute outermost.
            Assert.Equal(
                new[]
                {
                    "3 0 11 1 1", "2 3 2", " 1 1 1", " 1 -1 0", " 1 0 1",
                    "1 1 A", "1 2 B", "2 1 Price", "3 1 Red", "3 2 Blue",
                    "A x Price", "B x Price", "A x Red", "A x Blue", "B x Red", "B x Blue"
                },
                File.ReadAllLines(_path));

            // A continuous attribute is written like a part-worth, one parameter and label per level
            model = new TestAttributeModel { new TestAttribute("Size", "S", "L"), new TestAttribute("Price", "$1", "$2", "$3") };
            model.AttributeCodingMethods = new[] { AttributeCodingMethod.Continuous, AttributeCodingMethod.Linear };
            model.Interactions = new[] { new TestInteraction { Attribute1 = 0, Attribute2 = 1 } };

            using (var writer = new LegacyUtilityFileWriter(_path))
            {
                writer.WriteHeader(model, true);
            }

            Assert.Equal(
                new[] { "2 1 6 1 1", "2 3", " 1 1", " 1 -1", "1 1 S", "1 2 L", "2 1 Price", "S x Price", "L x Price", "NONE" },
                File.ReadAllLines(_path));
        }

        [Fact]
        public void WriteRespondents()
        {
            using (var writer = new LegacyUtilityFileWriter(_path))
            {
                writer.WriteRespondent(7, 0.8234, true, new[] { 1.5, -0.25 });
                writer.WriteRespondent(8, -0.5, false, new[] { 0.0 });
                // Close is called before the using block disposes the writer, and the lines must
                // still be there.
                writer.Close();
            }

            // After the id, 0.8234 becomes 823, yet -0.5 becomes -1. A zero and the value count
            // follow, then -1 for a none option or 0 without one, then each value to five
            // decimals.
            Assert.Equal(new[] { "7 823 0 2 -1 1.50000 -0.25000", "8 -1 0 1 0 0.00000" }, File.ReadAllLines(_path));
        }

        [Fact]
        public void WriteHeaderRejectsContinuousCoding()
        {
            using (var writer = new LegacyUtilityFileWriter(_path))
            {
                // Assert.Throws matches the exact type, so the writer must throw a plain
                // Exception.
                var exception = Assert.Throws<Exception>(() => writer.WriteHeader(1, new[] { 3 }, new[] { AttributeCodingMethod.Continuous }, null, false, new string[0]));
                Assert.Equal("This file only allows part-worth, linear or excluded codings.", exception.Message);
            }
        }
    }
}
