/*
 * Checks the Utility helpers and the import path against a Tg template project in millimetres.
 * Tests cover unit conversion, point parsing, baseline offsets, door codes, type duplication and
 * level assignment. The import tests build small exports from TCH_WALL snippets and write them to
 * a temporary file. LoadXml then reads that file into REVIT_Level floors, and each floor gets its
 * opening types before it is drawn. Results are read back from m_doc, the project that LoadXml was
 * given through Sample.Ui.
 */
namespace TangentImport.Tests
{
    using System.Collections;
    using System.IO;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using RevitHost;
    using Xunit;

    /// <summary>
    /// The rules that both imports rest on, in the Tg template project (millimetres).
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own project, and a
        /// changed unit does not leak into other tests.
        /// </summary>
        private readonly Document m_doc = TgTemplate.Create("Tg-Template");

        /// <summary>
        /// Each row gives how many display units make one foot. An undefined unit (99) is treated
        /// as feet. In millimetres, 304.8 converts to 1 and 2 feet convert back to 609.6, checked
        /// to nine decimals.
        /// </summary>
        [Theory]
        [InlineData(DisplayUnitType.DUT_MILLIMETERS, 304.8)]
        [InlineData(DisplayUnitType.DUT_CENTIMETERS, 30.48)]
        [InlineData(DisplayUnitType.DUT_METERS, 0.3048)]
        [InlineData(DisplayUnitType.DUT_METERS_CENTIMETERS, 0.3048)]
        [InlineData(DisplayUnitType.DUT_DECIMAL_INCHES, 12)]
        [InlineData(DisplayUnitType.DUT_FRACTIONAL_INCHES, 12)]
        [InlineData(DisplayUnitType.DUT_DECIMAL_FEET, 1)]
        [InlineData(DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES, 1)]
        [InlineData((DisplayUnitType)99, 1)]
        public void OneFootInEachDisplayUnit(DisplayUnitType units, double oneFoot)
        {
            m_doc.ProjectUnit.get_FormatOptions(UnitType.UT_Length).Units = units;

            Assert.Equal(1, Unit.ConvertToAPI(oneFoot, m_doc), 9);
            Assert.Equal(2 * oneFoot, Unit.ConvertFromAPI(m_doc, 2), 9);
        }

        [Fact]
        public void PointsAreReadInTheProjectUnit()
        {
            // Three values are each divided by 304.8 (3048 → 10, 609.6 → 2, 304.8 → 1), with
            // spaces around them allowed. With two values only x is expected (1000 / 304.8 =
            // 3.281), and a single value gives the origin.
            Assert.Equal("(10.000, 2.000, 1.000)", Utility.GetPtFromXml(" 3048, 609.6 ,304.8 ", m_doc).ToString());
            Assert.Equal("(3.281, 0.000, 0.000)", Utility.GetPtFromXml("1000,2000", m_doc).ToString());
            Assert.Equal("(0.000, 0.000, 0.000)", Utility.GetPtFromXml("5", m_doc).ToString());
        }

        [Fact]
        public void WallBaselinesShiftToTheWiderSide()
        {
            Line line = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));

            // A positive offset moves a +x line to +y and a negative one to −y. An offset of
            // −0.0005 gives back the very same Line instance.
            Assert.Equal("line (0.000, 2.000, 0.000)-(10.000, 2.000, 0.000)", Utility.GetOffsetLine(line, 2).ToString());
            Assert.Equal("line (0.000, -2.000, 0.000)-(10.000, -2.000, 0.000)", Utility.GetOffsetLine(line, -2).ToString());
            Assert.Same(line, Utility.GetOffsetLine(line, -0.0005));
        }

        [Fact]
        public void CentralAnglesOverAThousandthMakeArcWalls()
        {
            // A central angle of 0.001 still gives a straight wall; π/2 gives an arc. Over the 10
            // ft chord the arc has radius 5 / sin 45° = 7.071, so its midpoint sits 7.071 − 5 =
            // 2.071 below the chord.
            Document doc = Import("<Tangent_obj_data><Content>" + Wall("A", "0,0,0", "3048,0,0", "0.001")
                + Wall("B", "0,0,0", "3048,0,0", "1.5707963267949") + "</Content></Tangent_obj_data>");

            // The walls are read in the order the collector returns them: A first, then B.
            Wall[] walls = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>().ToArray();
            Assert.StartsWith("line (0.000, 0.000, 0.000)-(10.000, 0.000, 0.000)", walls[0].ToString());
            Assert.StartsWith("arc (0.000, 0.000, 0.000)-(10.000, 0.000, 0.000) through (5.000, -2.071, 0.000)", walls[1].ToString());
        }

        [Fact]
        public void DoubleDoorsAreTheListedCodes()
        {
            // The last eight characters are the code: 2 and 231 are double doors, 1 is not. An
            // empty code gives false, while a short code throws instead.
            Assert.True(Utility.IsDoubleDoor("$DorLib2D$00000002"));
            Assert.True(Utility.IsDoubleDoor("$DorLib2D$00000231"));
            Assert.False(Utility.IsDoubleDoor("$DorLib2D$00000001"));
            Assert.False(Utility.IsDoubleDoor("$DorLib2D$"));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Utility.IsDoubleDoor("$DorLib2D$0002"));
        }

        /// <summary>
        /// 1200 mm / 304.8 = 3.937 ft and 1500 mm gives 4.921 ft. The size goes into the template's
        /// name pattern, and each parameter keeps the template's own name.
        /// </summary>
        [Theory]
        [InlineData(TgOpenType.eWindow, "TgWin-1200x1500mm 宽度=3.937 高度=4.921")]
        [InlineData(TgOpenType.eDoor, "TgDoor-1200x1500mm 宽度=3.937 高度=4.921")]
        [InlineData(TgOpenType.eDoorDouble, "TgDoor2-1200x1500mm 宽度=3.937 高度=4.921")]
        [InlineData(TgOpenType.eOutWindow, "TgWinOut-1200x1500mm 粗略宽度=3.937 高度=4.921")]
        [InlineData(TgOpenType.eWindoor, "TgWinD-1200x1500mm 宽度=3.937 L_门高=4.921")]
        public void OpeningTypesAreDuplicatedFromTheirTemplates(TgOpenType kind, string expected)
        {
            UIApplication app = Sample.Ui(m_doc);
            FamilySymbol symbol = Utility.NewOpeningType(app, 1200, 1500, kind);

            Assert.Equal(expected, (symbol.Name + " " + symbol).TrimEnd());
            // Asking again for the same size and kind returns the same symbol, not a second
            // duplicate.
            Assert.Same(symbol, Utility.NewOpeningType(app, 1200, 1500, kind));
        }

        [Fact]
        public void HolesAndUnknownOpeningsHaveNoType()
        {
            // Holes and unnamed openings get no family type.
            Assert.Null(Utility.NewOpeningType(Sample.Ui(m_doc), 1200, 1500, TgOpenType.eHole));
            Assert.Null(Utility.NewOpeningType(Sample.Ui(m_doc), 1200, 1500, TgOpenType.eUname));
        }

        [Fact]
        public void ColumnAndWallTypesAreDuplicatedBySize()
        {
            UIApplication app = Sample.Ui(m_doc);
            // The rectangle's sizes are passed in feet, while the round column's are passed as 600
            // for 600 mm. Both end at 1.969 ft. A 250 mm wall is 0.820 ft, and asking for 200 mm
            // gives the template's existing type.
            FamilySymbol rectangle = Utility.NewColumnType(app, 600 / 304.8, 400 / 304.8, false);
            FamilySymbol round = Utility.NewColumnType(app, 600, 600, true);
            WallType wall = Utility.NewWallType(app, 250);

            Assert.Equal("TgCol-600x400mm 深度=1.969 宽度=1.312", rectangle.Name + " " + rectangle);
            Assert.Equal("TgCol-600mm 直径 直径=1.969", round.Name + " " + round);
            Assert.Equal("TgWall-250mm width 0.820", wall.Name + " " + wall);
            Assert.Equal("TgWall-200mm width 0.656", Utility.NewWallType(app, 200).Name + " " + Utility.NewWallType(app, 200));
        }

        [Fact]
        public void WithoutAFloorTableAllGoesOnTheFirstLevel()
        {
            // Without a Floor_Table no level is added, and the wall lands on the template's level.
            Document doc = Import("<Tangent_obj_data><Content>" + Wall("A", "0,0,0", "3048,0,0", "0")
                + "</Content></Tangent_obj_data>");

            Assert.Equal("Tg-Template", new FilteredElementCollector(doc).OfClass(typeof(Level)).Single().Name);
            Assert.Equal("Tg-Template", new FilteredElementCollector(doc).OfClass(typeof(Wall)).Single().Level.Name);
        }

        [Fact]
        public void FloorsTakeTheCollectionOfTheirIndex()
        {
            // Floor 1F points at collection 2, so only wall B (along y) is drawn, and collection 1
            // is dropped. The 3000 mm net height gives 9.843 ft, and 100 + 100 mm widths select
            // the 200 mm type.
            Document doc = Import("<Tangent_obj_data><Floor_Table><Floor><Floor_Num>1F</Floor_Num>"
                + "<Floor_Elevation>0</Floor_Elevation><Entities_Index>2</Entities_Index></Floor></Floor_Table>"
                + "<Entity_Collection><Collection_Index>1</Collection_Index><Content>" + Wall("A", "0,0,0", "3048,0,0", "0")
                + "</Content></Entity_Collection><Entity_Collection><Collection_Index>2</Collection_Index><Content>"
                + Wall("B", "0,0,0", "0,3048,0", "0") + "</Content></Entity_Collection></Tangent_obj_data>");

            Wall wall = (Wall)new FilteredElementCollector(doc).OfClass(typeof(Wall)).Single();
            Assert.Equal("line (0.000, 0.000, 0.000)-(0.000, 10.000, 0.000) type TgWall-200mm level 1F height 9.843",
                wall.ToString());
        }

        /// <summary>
        /// Every wall is 3000 mm high and 100 + 100 mm wide, so only the id, the ends and the angle
        /// vary.
        /// </summary>
        private static string Wall(string id, string start, string end, string angle)
        {
            return "<TCH_WALL><Object_ID>" + id + "</Object_ID><Baseline><Start_point>" + start + "</Start_point><End_point>"
                + end + "</End_point><Central_ang>" + angle + "</Central_ang></Baseline><Height><Net_height>3000</Net_height>"
                + "</Height><Width><Left_width>100</Left_width><Right_width>100</Right_width></Width></TCH_WALL>";
        }

        /// <summary>
        /// Reads the export into the template project and draws it, as both imports do.
        /// </summary>
        private Document Import(string xml)
        {
            // LoadXml takes a path, so the export goes through a temporary file that is deleted
            // after loading.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            ArrayList floors = new ArrayList();
            Utility.LoadXml(Sample.Ui(m_doc), file, ref floors);
            File.Delete(file);
            foreach (REVIT_Level floor in floors)
            {
                // Opening types are made for each floor before that floor is drawn.
                floor.CreateOpeningType();
                floor.Draw();
            }
            return m_doc;
        }
    }
}
