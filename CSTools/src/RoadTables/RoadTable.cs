/*
 * Draws a road table for one Turn as line and text elements in the active model. The constructor
 * captures the model and the scale factors and enables the annotation scale lock. DrawRoadTable
 * sets the rotation angle, Origin, transform, text style and level before drawing the lines and
 * then the text, because both drawing steps read these fields. Shapes are laid out in table units
 * around Origin, scaled by EfKoef and then rotated about Origin. When Cst_rdtab_ngroups is set,
 * each element also joins a named group for the alignment and one for the table.
 */
using System.Collections.Generic;
using System.Globalization;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.MstnPlatformNET;

namespace CSTools.RoadTables
{
	public class RoadTable
	{
		private Turn turn;

		private const double headerWidht = 16.0;

		private const double rowWidht = 30.0;

		/// <summary>
		/// Row height in table units, used by both the grid and the text positions.
		/// </summary>
		private const double rowHight = 7.0;

		/// <summary>
		/// Table origin in model units, set by DrawRoadTable; PreciseLine and SetText offset from
		/// it, so it must be set before they run.
		/// </summary>
		public DPoint3d Origin;

		/// <summary>
		/// Rotation in degrees about the origin that is applied to every drawn element.
		/// </summary>
		public Angle angl;

		private DgnModel model;

		private double Scale;

		/// <summary>
		/// Multiplier applied to the coordinates ComputeOrigin gets from AlignmentHelper.OrthoFu.
		/// </summary>
		private double UORkoef;

		/// <summary>
		/// Multiplier that turns table-unit offsets into model distances.
		/// </summary>
		private double EfKoef;

		/// <summary>
		/// Rotation about Origin that lines and text share.
		/// </summary>
		private TransformInfo transformInfo;

		private DgnTextStyle textStyle;

		private LevelId levelId;

		/// <summary>
		/// Template objects built once in DrawRoadTableText; every label SetText creates is based
		/// on thb_patern and receives pSetter's color and level.
		/// </summary>
		private TextBlock textBlockPatern;

		private TextBlockProperties textBlockProperties;

		private ElementPropertiesSetter pSetter;

		private TextHandlerBase thb_patern;

		public RoadTable(Turn _turn)
		{
			turn = _turn;
			model = Session.Instance.GetActiveDgnModel();
			Scale = GG.Scale();
			UORkoef = GG.UORkoef();
			EfKoef = GG.EfKoef();
			Locks.AnnotationScaleLockEnabled = true;
		}

		/// <summary>
		/// Passes the first element's start, the last element's end and the configured offset to
		/// AlignmentHelper.OrthoFu. Right turns negate the offset, so the table sits on the
		/// opposite side. X, Y and Z are then multiplied by UORkoef.
		/// </summary>
		private DPoint3d ComputeOrigin()
		{
			double offset = Cfgvars.Instance.Cst_rdtab_offset;
			if (turn.hand == Hand.Right)
			{
				offset *= -1.0;
			}
			DPoint3d result = AlignmentHelper.OrthoFu(turn.linearElements[0].StartPoint.Coordinates, turn.linearElements[turn.linearElements.Count - 1].EndPoint.Coordinates, offset);
			result.X *= UORkoef;
			result.Y *= UORkoef;
			result.Z *= UORkoef;
			return result;
		}

		public void DrawRoadTable()
		{
			// An empty turn draws nothing, because the steps below index the first and last
			// elements.
			if (turn.linearElements.Count == 0)
			{
				return;
			}

			angl = new Angle
			{
				Degrees = AlignmentHelper.GetChordDirectionDeg(turn.linearElements[0].StartPoint, turn.linearElements[turn.linearElements.Count - 1].EndPoint)
			};
			// Left turns add 180 degrees, which flips the table's orientation relative to right
			// turns.
			if (turn.hand == Hand.Left)
			{
				angl.Degrees += 180.0;
			}
			Origin = ComputeOrigin();
			// Axis index 2 is Z, so the table rotates in the XY plane about Origin.
			DMatrix3d rMatrix = DMatrix3d.Rotation(2, new Angle
			{
				Degrees = angl.Degrees
			});
			DTransform3d t = DTransform3d.FromMatrixAndFixedPoint(rMatrix, Origin);
			transformInfo = new TransformInfo(t);
			textStyle = GetTextStyle();
			levelId = GetLevelId();
			DrawTableLines();
			DrawRoadTableText();
		}

		/// <summary>
		/// Looks up the configured style by name, first in the active file and then in
		/// element-style DGN libraries. A library match is added to the active file and replaces
		/// the file's current text-style settings. If nothing matches, a warning balloon is shown
		/// and the file's current settings are returned.
		/// </summary>
		private DgnTextStyle GetTextStyle()
		{
            DgnTextStyle gTstyle = DgnTextStyle.GetSettings(model.GetDgnFile());
            DgnFile file = Session.Instance.GetActiveDgnFile();
			TextStyleCollection styles = file.GetTextStyles();
            foreach (DgnTextStyle tstyle in styles)
			{
				if (tstyle.Name == Cfgvars.Instance.Cst_rdtab_textstyle)
				{
                    gTstyle = tstyle;
					return gTstyle;
				}
			}
			DgnLibIterator dgnLibIterator = new DgnLibIterator(DgnLibSelector.ElementStyles);
			foreach (DgnFile dgnLib in dgnLibIterator)
			{
				styles = dgnLib.GetTextStyles();
				foreach (DgnTextStyle tstyle in styles)
				{
					if (tstyle.Name == Cfgvars.Instance.Cst_rdtab_textstyle)
					{
                        gTstyle = tstyle;
                        gTstyle.Add(file);
						DgnTextStyle.ReplaceSettings(tstyle, model.GetDgnFile());
						return gTstyle;
					}
				}
			}
			NotificationManager.OutputMessage(new NotifyMessageDetails(OutputMessagePriority.Warning, "Textový štýl sa nenašiel", "Textový štýl " + Cfgvars.Instance.Cst_rdtab_textstyle + " sa nenašiel", NotifyTextAttributes.None, OutputMessageAlert.Balloon));
			return gTstyle;
		}

		/// <summary>
		/// Finds the configured level by name and, if it is missing, creates it and writes the
		/// level cache. If creation reports a non-zero status, the active level is used instead.
		/// </summary>
		private LevelId GetLevelId()
		{
			FileLevelCache filelevelcache = model.GetFileLevelCache();
			string name = Cfgvars.Instance.Cst_rdtab_level;
			LevelHandle levelHandle = filelevelcache.GetLevelByName(name, true);
			if (!levelHandle.IsValid)
			{
				EditLevelHandle editLevelHandle = filelevelcache.CreateLevel(name);
				if (editLevelHandle.Status != 0)
				{
					return Settings.ActiveLevelId;
				}
				filelevelcache.Write();
				levelHandle = editLevelHandle;
			}
			return levelHandle.LevelId;
		}

		/// <summary>
		/// The header box spans x from -8 to 8, and the element rows span -15 to 15. Row i runs
		/// from y0=-7-7i down to y1=-14-7i, so with two elements row 0 spans -7 to -14 and row 1
		/// spans -14 to -21. Spirals get a divider at x=0 that separates A from L.
		/// </summary>
		private void DrawTableLines()
		{
			List<DSegment3d> segments = new List<DSegment3d>();
			segments.Add(PreciseLine(-8.0, 0.0, 8.0, 0.0));
			segments.Add(PreciseLine(-8.0, 0.0, -8.0, -rowHight));
			segments.Add(PreciseLine(8.0, 0.0, 8.0, -rowHight));
			segments.Add(PreciseLine(-15.0, -rowHight, 15.0, -rowHight));
			for (int i = 0; i < turn.linearElements.Count; i++)
			{
				LinearElement linearElement = turn.linearElements[i];
				double leftX = -15.0;
				double middA = 0.0;
				double middP = 15.0;
				double y0 = -rowHight - rowHight * i;
				double y1 = -14.0 - rowHight * i;
				segments.Add(PreciseLine(leftX, y0, leftX, y1));
				segments.Add(PreciseLine(leftX, y1, middP, y1));
				segments.Add(PreciseLine(middP, y0, middP, y1));
				if (linearElement is Spiral)
				{
					segments.Add(PreciseLine(middA, y0, middA, y1));
				}
			}
			// A zero-length line carries the style, level and color properties, and each segment
			// line is created with it as its template.
			LineElement lineElement = new LineElement(model, null, new DSegment3d(new DPoint3d(), new DPoint3d()));
			ElementPropertiesSetter elementPropertiesSetter = new ElementPropertiesSetter();
			elementPropertiesSetter.SetColor(3u);
			elementPropertiesSetter.SetWeight(0u);
			elementPropertiesSetter.SetLinestyle(0, null);
			elementPropertiesSetter.SetColor(Cfgvars.Instance.Cst_rdtab_color);
			elementPropertiesSetter.SetLevel(levelId);
			elementPropertiesSetter.Apply(lineElement);
			foreach (DSegment3d segment in segments)
			{
				LineElement line = new LineElement(model, lineElement, segment);
				line.ApplyTransform(transformInfo);
				line.AddToModel();
				if (Cfgvars.Instance.Cst_rdtab_ngroups)
				{
					NamedGroups.AddToNamedGroup(line, turn.AlignmentName, "RoadTables");
					NamedGroups.AddToNamedGroup(line, turn.TableName, "RoadTable");
				}
			}
		}

		/// <summary>
		/// Maps table units to model coordinates: with EfKoef 2 and Origin (100,50), the table
		/// point (8,0) becomes (116,50).
		/// </summary>
		private DSegment3d PreciseLine(double ax, double ay, double bx, double by)
		{
			return new DSegment3d(ax * EfKoef + Origin.X, ay * EfKoef + Origin.Y, bx * EfKoef + Origin.X, by * EfKoef + Origin.Y);
		}

		private void DrawRoadTableText()
		{
			// The pattern text block holds the style, color and level for later labels; it is not
			// itself added to the model here.
			textBlockPatern = new TextBlock(textStyle, model);
			textBlockProperties = new TextBlockProperties(model);
			textBlockPatern.SetProperties(textBlockProperties);
			textBlockPatern.SetUserOrigin(Origin);
			textBlockPatern.AppendText("Patern");
			thb_patern = TextHandlerBase.CreateElement(null, textBlockPatern);
			pSetter = new ElementPropertiesSetter();
			pSetter.SetColor(Cfgvars.Instance.Cst_rdtab_color);
			pSetter.SetLevel(levelId);
			pSetter.Apply(thb_patern);
			// The title sits at the header centre, half a row (-3.5) down.
			SetText(0.0, -3.5, turn.TableName);
			for (int i = 0; i < turn.linearElements.Count; i++)
			{
				LinearElement linearElement = turn.linearElements[i];
				double po1 = -7.5;
				double po2 = 7.5;
				// Labels sit in the middle of their row: i=0 gives y=-10.5, halfway between -7 and
				// -14.
				double y = -rowHight * (1.5 + i);
				// Spirals place A left and L right of the divider, and arcs place R in the centre.
				// Other element types get grid lines but no label.
				if (linearElement is Spiral)
				{
					Spiral spiral = (Spiral)linearElement;
					SetText(po1, y, "A=" + ConvertDoubleToString(spiral.Constant));
					SetText(po2, y, "L=" + ConvertDoubleToString(spiral.Length));
				}
				else if (linearElement is CircularArc)
				{
					CircularArc circularArc = (CircularArc)linearElement;
					SetText(0.0, y, "R=" + ConvertDoubleToString(circularArc.Radius));
				}
			}
		}

		/// <summary>
		/// Invariant culture always prints a dot as the decimal separator with two decimals, so 250
		/// becomes 250.00 and 12.3456 becomes 12.35.
		/// </summary>
		private string ConvertDoubleToString(double d)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:F2}", d);
		}

		private void SetText(double x, double y, string text)
		{
			TextBlock textBlock = new TextBlock(textStyle, model);
			// The offset is taken from Origin before the shared rotation is applied, so each label
			// keeps the same place relative to the grid lines.
			DPoint3d origin = new DPoint3d(Origin.X + x * EfKoef, Origin.Y + y * EfKoef);
			textBlock.SetUserOrigin(origin);
			textBlock.AppendText(text);
			TextHandlerBase textHandlerBase = TextHandlerBase.CreateElement(thb_patern, textBlock);
			pSetter.Apply(textHandlerBase);
			textHandlerBase.ApplyTransform(transformInfo);
			textHandlerBase.AddToModel();
			if (Cfgvars.Instance.Cst_rdtab_ngroups)
			{
				NamedGroups.AddToNamedGroup(textHandlerBase, turn.AlignmentName, "RoadTables");
				NamedGroups.AddToNamedGroup(textHandlerBase, turn.TableName, "RoadTable");
			}
		}
	}
}
