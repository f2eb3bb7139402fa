// Stand-in for the Revit program (its project template): Revit does not run on this machine. This builds
// the project that the real user's Tg template holds, for the host stand-in and the tests alike.
namespace RevitHost
{
    using System.Globalization;
    using Autodesk.Revit.DB;

    public static class TgTemplate
    {
        private const double MmPerFoot = 304.8;

        /// <summary>
        /// Millimetres as the project unit, one level at 0 named levelName, the wall type and the family
        /// symbols that the import duplicates, with the parameters that it sets.
        /// </summary>
        public static Document Create(string levelName)
        {
            Document doc = new Document();
            doc.ProjectUnit.get_FormatOptions(UnitType.UT_Length).Units = DisplayUnitType.DUT_MILLIMETERS;
            doc.Create.NewLevel(0).Name = levelName;
            new WallType(doc, "TgWall-200mm", new CompoundStructure(new double[] { 200 / MmPerFoot }, 0));
            AddSymbol(doc, "TgWin-1500x1800mm", default(BuiltInCategory), "宽度=1500", "高度=1800");
            AddSymbol(doc, "TgDoor-900x2100mm", default(BuiltInCategory), "宽度=900", "高度=2100");
            AddSymbol(doc, "TgDoor2-1200x2100mm", default(BuiltInCategory), "宽度=1200", "高度=2100");
            AddSymbol(doc, "TgWinOut-2400x1800mm", default(BuiltInCategory), "粗略宽度=2400", "高度=1800");
            AddSymbol(doc, "TgWinD-2100x2200", default(BuiltInCategory), "宽度=2100", "L_门高=2200");
            AddSymbol(doc, "TgCol-500x500mm", BuiltInCategory.OST_Columns, "深度=500", "宽度=500");
            AddSymbol(doc, "TgCol-610mm 直径", BuiltInCategory.OST_Columns, "直径=610");
            return doc;
        }

        /// <summary>
        /// Each parameter is given as name=millimetres.
        /// </summary>
        private static void AddSymbol(Document doc, string name, BuiltInCategory category, params string[] parameters)
        {
            FamilySymbol symbol = new FamilySymbol(doc, name, category);
            foreach (string text in parameters)
            {
                string[] pair = text.Split('=');
                Parameter parameter = new Parameter(pair[0]);
                parameter.Set(double.Parse(pair[1], CultureInfo.InvariantCulture) / MmPerFoot);
                symbol.Parameters.Insert(parameter);
            }
        }
    }
}
