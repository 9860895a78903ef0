using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Abstractions;

namespace BRASATEC.Files.Writers.Conjoint.LegacyHbu
{
    /// <summary>
    /// Class for writing a compatible legacy utility BETA file.
    /// This file is actually the delivery from Hierarchical Bayesian Utility (HBU), not Casewise Clustering.
    /// </summary>
    public class LegacyUtilityFileWriter : IDisposable
    {
        private readonly StreamWriter _dataFile;

        /// <summary>
        /// Create a new BETA file for writing.
        /// </summary>
        /// <param name="fileName">The BETA file name.</param>
        public LegacyUtilityFileWriter(string fileName)
        {
            // Any existing file is overwritten. Encoding.UTF8 writes a byte order mark at the
            // start.
            _dataFile = new StreamWriter(fileName, false, Encoding.UTF8);
        }

        /// <summary>
        /// Write the BETA file header. This sets up the attribute matrix.  You can only call this once to write a great big header.
        /// </summary>
        /// <param name="attributeCount">Attribute count.</param>
        /// <param name="levelCounts">Level counts for each attribute.  For "none" codings, this number must be at least 2, with the "none" level having a value of 2.  This might not be how you coded the "none" variable so you must adjust accordingly.</param>
        /// <param name="codingMethods">Coding methods for each attribute.</param>
        /// <param name="interactions">Interactions that will be modeled for the HBU solution.  This is the expanded version (id1, id2).</param>
        /// <param name="noneOption">True if there is a "none" option in the conjoint task.</param>
        /// <param name="parameterLabels">Labels for each parameter in the utility set.</param>
        public void WriteHeader(int attributeCount, int[] levelCounts, AttributeCodingMethod[] codingMethods, int[][] interactions, bool noneOption, string[] parameterLabels)
        {
            int parameterCount = 0;

            for (int i = 0; i < attributeCount; i++)
            {
                // codingMethods and levelCounts must hold at least attributeCount entries.
                switch (codingMethods[i])
                {
                    case AttributeCodingMethod.Ignored:
                        break;
                    // Part-worth has one parameter per level
                    case AttributeCodingMethod.PartWorth:
                        parameterCount += levelCounts[i];
                        break;
                    // Linear has one parameter in the design matrix
                    case AttributeCodingMethod.Linear:
                        parameterCount++;
                        break;
                    // There are no other types of vectors in this file format.
                    default:
                        // Continuous codings end up here. The model-based overload maps them to
                        // part-worth before calling this one.
                        throw new Exception("This file only allows part-worth, linear or excluded codings.");
                }
            }

            // Add up parameter count for interactions
            if (interactions != null)
            {
                foreach (int[] interaction in interactions)
                {
                    var size1 = 0;

                    // Linear coding is easy
                    switch (codingMethods[interaction[0]])
                    {
                        case AttributeCodingMethod.PartWorth:
                            size1 = levelCounts[interaction[0]];
                            break;
                        case AttributeCodingMethod.Linear:
                            size1 = 1;
                            break;
                        case AttributeCodingMethod.Ignored:
                            break;
                    }

                    var size2 = 0;
                    switch (codingMethods[interaction[1]])
                    {
                        case AttributeCodingMethod.Ignored:
                            // An ignored second attribute skips the pair entirely, so it adds no
                            // parameters.
                            continue;
                        case AttributeCodingMethod.PartWorth:
                            size2 = levelCounts[interaction[1]];
                            break;
                        case AttributeCodingMethod.Linear:
                            size2 = 1;
                            break;
                        default:
                            continue;
                    }

                    // A part-worth with 3 levels crossed with a linear attribute adds 3 x 1 = 3
                    // parameters. An ignored first attribute leaves size1 at 0, so it adds
                    // nothing.
                    parameterCount += size1 * size2;
                }
            }

            // Add one for none option
            if (noneOption)
            {
                parameterCount++;
            }

            _dataFile.WriteLine("{0} {1} {2} 1 1", attributeCount, noneOption ? 1 : 0, parameterCount);

            // Level counts are written for every attribute, including ignored ones.
            _dataFile.WriteLine(string.Join(" ", levelCounts.Select(x => x.ToString())));

            // Write attribute design matrix
            var attributeMatrix = new int[attributeCount, attributeCount];

            for (int i = 0; i < attributeCount; i++)
            {
                switch (codingMethods[i])
                {
                    // 1 indicates part-worth coding
                    case AttributeCodingMethod.PartWorth:
                        // The diagonal holds the coding of each attribute; ignored attributes stay
                        // 0.
                        attributeMatrix[i, i] = 1;
                        break;
                    // -1 indicates linear coding
                    case AttributeCodingMethod.Linear:
                        attributeMatrix[i, i] = -1;
                        break;
                }
            }

            if (interactions != null)
            {
                foreach (int[] interaction in interactions)
                {
                    // Interactions are marked symmetrically off the diagonal, so the matrix stays
                    // symmetric whatever order the pair is given in.
                    attributeMatrix[interaction[0], interaction[1]] = 1;
                    attributeMatrix[interaction[1], interaction[0]] = 1;
                }
            }

            for (int i = 0; i < attributeCount; i++)
            {
                for (int j = 0; j < attributeCount; j++)
                {
                    // Every cell is preceded by a space, so each row also starts with one.
                    _dataFile.Write(" {0}", attributeMatrix[i, j]);
                }

                _dataFile.WriteLine();
            }

            // Write level matrix.  This information cannot be determined from the header, so it must be provided by the label array
            int parameterIndex = 0;
            // Labels are taken in attribute order: one per level for part-worth, one for linear,
            // none for ignored. The label array must therefore start with the attribute labels in
            // this order, before any interaction labels.
            for (int i = 0; i < attributeCount; i++)
            {
                switch (codingMethods[i])
                {
                    // Part-worth writes one line per level
                    case AttributeCodingMethod.PartWorth:
                        for (int j = 0; j < levelCounts[i]; j++)
                        {
                            // Attribute and level numbers in the file are 1-based.
                            _dataFile.WriteLine("{0} {1} {2}", i + 1, j + 1, parameterLabels[parameterIndex++]);
                        }

                        break;
                    // Linear writes a single line
                    case AttributeCodingMethod.Linear:
                        _dataFile.WriteLine("{0} 1 {1}", i + 1, parameterLabels[parameterIndex++]);
                        break;
                }
            }

            // Parameter labels can be a mix of attributes and interactions, this is unknown to us, so we just dump them in
            for (; parameterIndex < parameterCount && parameterIndex < parameterLabels.Length; parameterIndex++)
            {
                _dataFile.WriteLine(parameterLabels[parameterIndex]);
            }

            // Appends "NONE" only when the labels are exactly one short of the parameter count,
            // which includes the none parameter. For example, 10 parameters with 9 labels gives a
            // final "NONE" line, so the label lines still total 10.
            if (noneOption && parameterLabels.Length == parameterCount - 1)
            {
                _dataFile.WriteLine("NONE");
            }
        }

        /// <summary>
        /// Write the header based on a <see cref="IAttributeModel"/>.  This is significantly easier as it takes an object from Data.Conjoint which has all the needed information.
        /// </summary>
        /// <param name="attributeModel">The attribute model</param>
        /// <param name="noneOption">True if it has a none option</param>
        public void WriteHeader(IAttributeModel attributeModel, bool noneOption)
        {
            var attributeCount = attributeModel.Count;
            var levelCounts = new int[attributeCount];
            var codingMethods = new AttributeCodingMethod[attributeCount];

            var interactions = new List<int[]>();
            var parameterLabels = new List<string>();

            for (var i = 0; i < attributeModel.Count; i++)
            {
                levelCounts[i] = attributeModel[i].Count;
                // This file has no continuous coding: continuous is written like a part-worth, one parameter and label per level
                codingMethods[i] = attributeModel.AttributeCodingMethods[i] == AttributeCodingMethod.Continuous ? AttributeCodingMethod.PartWorth : attributeModel.AttributeCodingMethods[i];

                switch (attributeModel.AttributeCodingMethods[i])
                {
                    case AttributeCodingMethod.Ignored:
                        continue;

                    // Part-worth and continuous have one label per level
                    case AttributeCodingMethod.Continuous:
                    case AttributeCodingMethod.PartWorth:
                        for (var l = 0; l < attributeModel[i].Count; l++)
                        {
                            parameterLabels.Add(attributeModel[i][l].Label);
                        }

                        break;
                    default:
                        // This relies on the numeric order of the enum. Any coding strictly
                        // between part-worth and continuous gets one label, matching the single
                        // parameter counted for linear.
                        if (attributeModel.AttributeCodingMethods[i] > AttributeCodingMethod.PartWorth && attributeModel.AttributeCodingMethods[i] < AttributeCodingMethod.Continuous)
                        {
                            parameterLabels.Add(attributeModel[i].Label);
                        }

                        break;
                }
            }

            for (var i = 0; i < attributeModel.Interactions.Count; i++)
            {
                var interaction = attributeModel.Interactions[i];
                interactions.Add(new[] { interaction.Attribute1, interaction.Attribute2 });

                // An attribute expands to one label per level only when its indicator-coded
                // parameter count is above 1. Attribute1 is the outer loop, so a 3-level by
                // 2-level pair gives 6 labels with attribute2 levels varying fastest.
                if (attributeModel.GetCodedParameterCount(interaction.Attribute1, VariableCodingMethod.Indicator, true) > 1 && attributeModel.GetCodedParameterCount(interaction.Attribute2, VariableCodingMethod.Indicator, true) > 1)
                {
                    for (var l = 0; l < attributeModel[interaction.Attribute1].Count; l++)
                    {
                        for (var l2 = 0; l2 < attributeModel[interaction.Attribute2].Count; l2++)
                        {
                            parameterLabels.Add(attributeModel[interaction.Attribute1][l].Label + " x " + attributeModel[interaction.Attribute2][l2].Label);
                        }
                    }
                }
                else if (attributeModel.GetCodedParameterCount(interaction.Attribute1, VariableCodingMethod.Indicator, true) > 1)
                {
                    for (var l = 0; l < attributeModel[interaction.Attribute1].Count; l++)
                    {
                        parameterLabels.Add(attributeModel[interaction.Attribute1][l].Label + " x " + attributeModel[interaction.Attribute2].Label);
                    }
                }
                else if (attributeModel.GetCodedParameterCount(interaction.Attribute2, VariableCodingMethod.Indicator, true) > 1)
                {
                    for (var l = 0; l < attributeModel[interaction.Attribute2].Count; l++)
                    {
                        parameterLabels.Add(attributeModel[interaction.Attribute1].Label + " x " + attributeModel[interaction.Attribute2][l].Label);
                    }
                }
                else
                {
                    parameterLabels.Add(attributeModel[interaction.Attribute1].Label + " x " + attributeModel[interaction.Attribute2].Label);
                }
            }

            // No label is added here for the none option. The other overload appends "NONE" when
            // the array is exactly one short.
            WriteHeader(attributeCount, levelCounts, codingMethods, interactions.ToArray(), noneOption, parameterLabels.ToArray());
        }


        /// <summary>
        /// Write out the respondent information to the .utl (or .csv) file.
        /// </summary>
        /// <param name="respId">Respondent id.  Must be an integer.</param>
        /// <param name="fit">The fit of the utility set.  Fit must have a value from 0 to 1.</param>
        /// <param name="none">True if the "none" option was included in the conjoint task.</param>
        /// <param name="utilities">The filled utility array.
        /// This must contain zeros in all of the "ignored" parameters, as they will not be modeled.
        /// This must also contain the none parameter, even if you did not choose to model it.
        /// The size of the array can also not correspond to the number of parameters in the header.
        /// Some attributes (e.g., continuous) require only one parameter, but may require more than one utility in this array.</param>
        public void WriteRespondent(int respId, double fit, bool none, double[] utilities)
        {
            // Fit is between 0 and 1.  With respect to generated utilities!
            var fitString = "-1";
            if (fit >= 0)
            {
                // Fit is stored as an integer in thousandths. Convert.ToInt32 rounds halves to
                // even, so 0.8125 becomes 812. Negative or NaN fit fails the test and stays "-1".
                fitString = Convert.ToInt32(fit * 1000).ToString();
            }

            // The count written is the length of the utilities array, not the parameter count from
            // the header, so the two can differ.
            _dataFile.Write("{0} {1} 0 {2} {3}", respId, fitString, utilities.Length, none ? -1 : 0);

            foreach (double utility in utilities)
            {
                // Invariant culture keeps '.' as the decimal separator whatever the current
                // culture is.
                _dataFile.Write(" {0}", utility.ToString("F5", CultureInfo.InvariantCulture));
            }

            _dataFile.WriteLine();
        }

        /// <summary>
        /// Close the file.
        /// </summary>
        public void Close()
        {
            _dataFile?.Close();
        }

        /// <summary>
        /// Dispose the object.  Closes the file.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
