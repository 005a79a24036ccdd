/*
 * Draws a rail table as one rotated text element beside an alignment. The insertion point is
 * offset sideways from the chord running from the start of one table element to the end of
 * another. The text is rotated along that chord and flipped for right-hand tables. The first row
 * uses the first text style, and the remaining rows follow a line break in the second style. A
 * template text element carries colour and level into the final element, which is added to the
 * model and optionally to named groups.
 */
using System.Collections.Generic;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.CifNET.LinearGeometry;



namespace CSTools.RailTables
{
    public class RailTableDrawing
    {
        public static void Draw(List<string> rows, int StrPointIdx, int EndPointIdx, Table table)
        {
            // Both indices may point to the same element, as RailTable_PAP does with 1 and 1. In
            // that case the chord runs from that element's start to its end.
            LinearPoint P1 = table.meelements[StrPointIdx].element.StartPoint;
            LinearPoint P2 = table.meelements[EndPointIdx].element.EndPoint;

            DPoint3d origin = ComputeOrigin(P1, P2, table.GetHand());
            Angle angle = ComputeAngle(P1, P2, table.GetHand());

            string r1 = rows[0];
            string r2 = string.Empty;
            // Rows after the first are joined with CRLF and get no trailing break, e.g. rows
            // {"R=…", "a", "b"} give r2 = "a\r\nb". With a single row r2 stays empty, and an empty
            // list fails on rows[0].
            for (int i = 1; i < rows.Count; i++)
            {
                if (i > 1) r2 += "\r\n";
                r2 += rows[i];
            }

            var t1 = GG.GetDgnTextStyleElseActive(Cfgvars.Instance.Cst_rltab_textstyle1);
            var t2 = GG.GetDgnTextStyleElseActive(Cfgvars.Instance.Cst_rltab_textstyle2);

            t1.Add(GG.DgnFile);
            t2.Add(GG.DgnFile);

            TextBlock tbElement1 = new TextBlock(t1, GG.Mol());
            tbElement1.SetProperties(new TextBlockProperties(GG.Mol()));
            tbElement1.AppendText("Patern");

            TextHandlerBase thb1 = TextHandlerBase.CreateElement(null, tbElement1);

            // urcenie farieb a hladín
            ElementPropertiesSetter ePS = new ElementPropertiesSetter();
            ePS.SetColor(0xffffffff);
            string LevelName = Cfgvars.Instance.Cst_rltab_level;
            FileLevelCache lc = GG.Mol().GetFileLevelCache();
            LevelHandle lh = lc.GetLevelByName(LevelName, true);
            ePS.SetLevel(lh.LevelId);

            ePS.Apply(thb1);

            // Title Line Element
            TextBlock tbElement2 = new TextBlock(t1, GG.Mol());
            tbElement2.SetUserOrigin(origin);
            tbElement2.AppendText(r1);
            tbElement2.AppendLineBreak();
            RunProperties rp = new RunProperties(t2, GG.Model);
            tbElement2.SetRunPropertiesForAdd(rp);
            tbElement2.AppendText(r2);

            TextHandlerBase thb2 = TextHandlerBase.CreateElement(thb1, tbElement2);

            DMatrix3d m = DMatrix3d.Rotation(RotaxisT.rotaxisTZ, new Angle() { Degrees = angle.Degrees });

            DTransform3d dTransform3D = DTransform3d.FromMatrixAndFixedPoint(m, origin);
            TransformInfo ti = new TransformInfo(dTransform3D);
            thb2.ApplyTransform(ti);

            ePS.Apply(thb2);

            thb2.AddToModel();

            if (Cfgvars.Instance.Cst_rltab_ngroups)
            {
                NamedGroups.AddToNamedGroup(thb2, table.alignName, "RailTables");
                NamedGroups.AddToNamedGroup(thb2, table.tableName, "RailTable");
            }
            

        }

        private static DPoint3d ComputeOrigin(LinearPoint P1, LinearPoint P2, Hand hand)
        {
            double vzdialenost = Cfgvars.Instance.Cst_rltab_offset;
            // A left-hand table negates the configured offset, so the point lands on the other
            // side of the chord. The offset point is then converted to UORs before it is used as
            // the text origin and the rotation's fixed point.
            if (hand == Hand.Left) vzdialenost *= -1;
            DPoint3d result = AlignmentHelper.OrthoFu(P1.Coordinates, P2.Coordinates, vzdialenost);
            return GG.DPoint3dToUOR(result);
        }

        private static Angle ComputeAngle(LinearPoint P1, LinearPoint P2, Hand hand)
        {
            Angle angle = new Angle()
            {
                Degrees = AlignmentHelper.GetChordDirectionDeg(P1, P2)
            };
            if (hand == Hand.Right) angle.Degrees += 180;
            return angle;
        }
    }
}
