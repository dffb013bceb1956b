/*
 * Converts target lists between their semicolon-separated attribute text and TargetCollection
 * objects, for the transformers that read and write ExecuteTargets, InitialTargets, DefaultTargets
 * and DependsOnTargets.
 */
using System;
using AntEater.ComponentModel;
using AntEater.ComponentModel.BuildElements;

namespace AntEater.Runtime.Services.Transformation
{
    internal static class BuildElementPropertyTransformationHelper
    {
        /// <summary>
        /// Converts string list to string
        /// </summary>
        public static string ListOfTargetsToXml(TargetCollection targetList)
        {
            // A null collection gives null, but an empty one gives an empty string from
            // String.Join, so callers test the result with IsNullOrEmpty.
            string targetListAsString = null;
            if (targetList != null)
            {
                targetListAsString = String.Join(";", targetList.ToArray());
            }
            return targetListAsString;
        }

        /// <summary>
        /// Converts string to string list
        /// </summary>
        public static TargetCollection ListOfTargetsFromXml(string targetList, BuildFileDefinition buildFileDefinition)
        {
            TargetCollection targetCollection = null;
            if (!string.IsNullOrEmpty(targetList))
            {
                // RemoveEmptyEntries drops empty pieces, so "A;;B" splits into "A" and "B", though
                // spaces are kept; ";" yields a collection built from no pieces rather than null.
                targetCollection = new TargetCollection(buildFileDefinition, targetList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return targetCollection;
        }
    }
}
