// The dialog and the console are shared by the whole process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TangentImport.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Xunit;

    /// <summary>
    /// The sample export (stubs/TArch/sys/revit.xml) and what importing it must give.
    /// </summary>
    static class Sample
    {
        public static readonly string TArch = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TArch");
        public static readonly string Export = Path.Combine(TArch, "sys", "revit.xml");
        public static readonly string Manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TangentImport.addin");

        public static UIApplication Ui(Document doc)
        {
            return new UIApplication(new Autodesk.Revit.ApplicationServices.Application { ActiveDocument = doc });
        }

        public static string Print(Document doc)
        {
            StringWriter output = new StringWriter();
            RevitHost.Host.Print(doc, output);
            return output.ToString();
        }

        /// <summary>
        /// Levels 1F and 2F, the walls, each door and window in its wall, the hole, both columns on their
        /// levels; the window hosted by a wall that the export lacks is not placed.
        /// </summary>
        public static void AssertImported(Document doc)
        {
            IList<Element> all = new FilteredElementCollector(doc).ToElements();
            Assert.Equal(new[] { "1F elevation 0.000", "2F elevation 9.843" }, all.OfType<Level>().Select(l => l.Name + " " + l));
            Assert.Equal("2F", all.OfType<ViewPlan>().Single().Name);

            List<Wall> walls = all.OfType<Wall>().ToList();
            Assert.Equal(new[] { "1F", "1F", "1F", "1F", "2F", "2F" }, walls.Select(w => w.Level.Name));
            Assert.StartsWith("line (19.603, 0.000, 0.000)-(19.603, 13.123, 0.000) type TgWall-250mm", walls[1].ToString());
            Assert.StartsWith("arc (19.685, 13.123, 0.000)-(0.000, 13.123, 0.000)", walls[2].ToString());

            Func<Element, string> wallName = host => host == null ? "" : " in W" + (walls.IndexOf((Wall)host) + 1);
            Assert.Equal(new[]
            {
                "TgWin-1200x1500mm on 1F in W1",
                "TgDoor-1000x2100mm on 1F in W1",
                "TgDoor2-1500x2100mm on 1F in W4",
                "TgWinOut-2000x1600mm on 1F in W2",
                "TgCol-600x400mm on 1F",
                "TgWinD-2100x2400mm on 2F in W5",
                "TgCol-600mm 直径 on 2F",
            }, all.OfType<FamilyInstance>().Select(i => i.Symbol.Name + " on " + i.Level.Name + wallName(i.Host)));
            Assert.Equal(" in W4", wallName(all.OfType<Opening>().Single().Host));
        }
    }
}
