/*
 * Writes one table's text into the active model as a single text element. The text comes from
 * table.escText, and the colour and level come from the table's settings. The element is placed
 * beside the chord from the start of the table's first element to the end of its last, at the
 * settings offset, and turned to the chord direction. When the configuration asks for it, the
 * element also joins a named group for its alignment and one for the table. Any exception is shown
 * in an error box and not rethrown.
 */
using Bentley.CifNET.LinearGeometry;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;
using System.Windows.Forms;

namespace CSTools.RailTables
{
    public class DrawRailTable
    {
        public static void Draw(Table table)
        {
            try
            {
                DgnModel dgnModel = Session.Instance.GetActiveDgnModel();
                double UORsPerMeter = dgnModel.GetModelInfo().UorPerMeter;

                // A placeholder text element that only carries colour and level; it later serves
                // as the template for the real element.
                TextBlock tx = new TextBlock(dgnModel);
                tx.SetProperties(new TextBlockProperties(dgnModel));
                tx.AppendText("Patern");
                TextHandlerBase txtElemPatern = TextHandlerBase.CreateElement(null, tx);

                ElementPropertiesSetter setter = new ElementPropertiesSetter();
                TextBlock txt = CSToolib.Texting.MakeTextBlock(table.escText);
                // Empty text ends the call before anything is added to the model.
                if (txt.IsEmpty) return;

                setter.SetColor(table.catq.setts.rlColor);
                FileLevelCache levelCache = dgnModel.GetFileLevelCache();
                string levelName = table.catq.setts.rlLevel;
                LevelHandle levelHandle = levelCache.GetLevelByName(levelName, true);
                setter.SetLevel(levelHandle.LevelId);
                setter.Apply(txtElemPatern);

                // Origin and angle
                LinearPoint P1 = table.meelements[table.BegPointIdx].element.StartPoint;
                LinearPoint P2 = table.meelements[table.EndPointIdx].element.EndPoint;

                // The side comes from the table unless leftRightSide forces Left or Right; if the
                // forced side differs from the table's own, the offset doubles, e.g. rlOffset 5
                // gives 10.
                Hand hand = table.GetHand();
                if (table.leftRightSide != LeftRightSide.Def)
                    hand = table.leftRightSide == LeftRightSide.Left ? Hand.Left : Hand.Right;
                double offset = table.catq.setts.rlOffset;
                if (hand != table.GetHand()) offset *= 2;

                DPoint3d origin = ComputeOrigin(P1, P2, hand, offset);
                // Replaces the clipboard's text with the origin, each coordinate divided by 1000.
                Clipboard.SetText(string.Format("xy={0},{1}", origin.X / 1000, origin.Y / 1000));
                txt.SetUserOrigin(origin);

                Angle angle = ComputeAngle(P1, P2, hand);
                // Rotation about axis 2 (Z) with the origin as the fixed point, so the text turns
                // around its placement point.
                DMatrix3d m = DMatrix3d.Rotation(2, new Angle { Degrees = angle.Degrees });
                DTransform3d transform = DTransform3d.FromMatrixAndFixedPoint(m, origin);

                TransformInfo transformInfo = new TransformInfo(transform);

                TextHandlerBase txtElem = TextHandlerBase.CreateElement(txtElemPatern, txt);
                txtElem.ApplyTransform(transformInfo);
                setter.Apply(txtElem);

                // From here on the element stays in the model even if the named group calls below
                // throw.
                txtElem.AddToModel();

                if (Cfgvars.Instance.Cst_rltab_ngroups)
                {
                    NamedGroups.AddToNamedGroup(txtElem, table.alignName, "RailTables");
                    NamedGroups.AddToNamedGroup(txtElem, table.fullTableName, "RailTable");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message ?? "", Properties.Resources.Upozornenie ?? "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static DPoint3d ComputeOrigin(LinearPoint P1, LinearPoint P2, Hand hand, double offset)
        {
            // Left gets a negative offset and Right a positive one before OrthoFu places the point
            // off the chord.
            if (hand == Hand.Left) offset *= -1;
            DPoint3d orig = AlignmentHelper.OrthoFu(P1.Coordinates, P2.Coordinates, offset);
            return GG.DPoint3dToUOR(orig);
        }

        private static Angle ComputeAngle(LinearPoint P1, LinearPoint P2, Hand hand)
        {
            Angle angle = new Bentley.GeometryNET.Angle
            {
                Degrees = AlignmentHelper.GetChordDirectionDeg(P1, P2)
            };
            // Right-hand text is turned half a turn from the chord, e.g. a chord at 30 degrees
            // gives 210.
            if (hand == Hand.Right) angle.Degrees += 180;
            return angle;
        }
    }
}
