/*
 * Converts lengths between the project's display length unit and the feet the API uses internally.
 * Both directions look up the document's current length format on each call, so a change of
 * project units takes effect at once.
 */
namespace TangentImport
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    static class Unit
    {
        /// <summary>
        /// 将以尺为单位的数值转成单位数值
        /// </summary>
        public static double ConvertFromAPI(Document doc, double value)
        {
            return value * ImperialDutRatio(doc);
        }
        /// <summary>
        /// 将单位数值转成以尺为单位的数值
        /// </summary>
        public static double ConvertToAPI(double value, Document doc)
        {
            // Dividing by the ratio gives feet: in a metre project, 3 becomes 3 / 0.3048, about
            // 9.84.
            return value / ImperialDutRatio(doc);
        }
        /// <summary>
        /// Returns how many display length units make one foot. Example: with millimetres, 2 feet
        /// becomes 609.6 by ConvertFromAPI, and 3000 mm becomes about 9.84 feet by ConvertToAPI.
        /// </summary>
        private static double ImperialDutRatio(Document doc)
        {
            ProjectUnit projectUnit = doc.ProjectUnit;
            FormatOptions Options = projectUnit.get_FormatOptions(UnitType.UT_Length);
            DisplayUnitType Units = Options.Units;
            // The fractional and decimal forms of a unit share one ratio, and
            // metres-and-centimetres uses the metre ratio.
            switch (Units)
            {
                case DisplayUnitType.DUT_DECIMAL_FEET:
                    return 1;
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                    return 1;
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                    return 12;
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    return 12;
                // Metric
                case DisplayUnitType.DUT_METERS:
                    return 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS:
                    return 30.48;
                case DisplayUnitType.DUT_MILLIMETERS:
                    return 304.8;
                case DisplayUnitType.DUT_METERS_CENTIMETERS:
                    return 0.3048;
                default:
                    // Any unit not listed falls back to 1, so values pass through unchanged, as if
                    // they were already in feet.
                    return 1;
            }
        }
    }
}
