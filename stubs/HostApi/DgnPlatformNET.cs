// Stand-in for the host's drawing API (Bentley.DgnPlatformNET and its Elements namespace): one
// in-memory model with levels, text styles, named groups and the elements the add-in adds,
// configuration variables (environment first, then the drawing file) and the locate tool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;

namespace Bentley.DgnPlatformNET
{
    public static class ConfigurationManager
    {
        internal static readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
        public static string GetVariable(string name) =>
            Environment.GetEnvironmentVariable(name) ?? (Variables.TryGetValue(name, out string v) ? v : null);
        public static bool IsVariableDefined(string name) => GetVariable(name) != null;
    }

    public enum StatusInt { Success = 0, Error = 1 }
    public enum DgnLevelStatus { Success = 0, Error = 1 }
    /// <summary>The older name of the level status values.</summary>
    public static class DgnLevelError { public const DgnLevelStatus Success = DgnLevelStatus.Success; }
    public enum DgnLibSelector { Text, ElementStyles, WorkingAndSeedLibraries, UserDgnLibs, Active, Workspace }
    public enum TextElementJustification { LeftTop, CenterTop, RightTop }
    public enum NamedGroupPropagationFlags { None, IfSelected, TransformPropagateBoth }
    public enum OutputMessagePriority { None, Info, Warning, Error }
    public enum NotifyTextAttributes { None }
    public enum OutputMessageAlert { None, Balloon, Dialog }

    public struct ElementId { public long Value; }
    public struct LevelId { public int Value; }

    public class ModelInfo
    {
        public double UorPerMeter { get; internal set; } = 1000;
        public double AnnotationScaleFactor { get; internal set; } = 1000;
    }

    public class DgnModelRef
    {
        internal DgnModel Model;
    }

    public class DgnModel
    {
        internal readonly DgnFile file;
        internal readonly ModelInfo info = new ModelInfo();
        internal readonly GeometricModel Geometry = new GeometricModel();
        internal readonly List<Element> elements = new List<Element>();
        internal readonly List<NamedGroup> groups = new List<NamedGroup>();
        internal DgnModel(DgnFile file) { this.file = file; }

        public ModelInfo GetModelInfo() => info;
        public DgnFile GetDgnFile() => file;
        public FileLevelCache GetFileLevelCache() => file.levels;
        public LevelCache GetLevelCache() => file.levels;
    }

    public class DgnFile
    {
        internal string name;
        internal readonly FileLevelCache levels = new FileLevelCache();
        internal readonly TextStyleCollection styles = new TextStyleCollection();
        internal DgnTextStyle active = new DgnTextStyle { Name = "Style (none)" };
        public string GetFileName() => name;
        public TextStyleCollection GetTextStyles() => styles;
        public FileLevelCache GetLevelCache() => levels;
    }

    public class DgnTextStyle
    {
        public string Name { get; internal set; }
        public void Add(DgnFile file) { if (!file.styles.list.Any(s => s.Name == Name)) file.styles.list.Add(this); }
        public static DgnTextStyle GetSettings(DgnFile file) => file.active;
        public static void ReplaceSettings(DgnTextStyle style, DgnFile file) { file.active = style; }
    }

    public class TextStyleCollection : IEnumerable<DgnTextStyle>
    {
        internal readonly List<DgnTextStyle> list = new List<DgnTextStyle>();
        public IEnumerator<DgnTextStyle> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The design libraries attached to the session; the stand-in attaches none.</summary>
    public class DgnLibIterator : IEnumerable<DgnFile>
    {
        /// <summary>
        /// The selector is ignored; every selector gives the same empty sequence, whereas
        /// MicroStation lists the libraries of the kind asked for.
        /// </summary>
        public DgnLibIterator(DgnLibSelector selector) { }
        public IEnumerator<DgnFile> GetEnumerator() => Enumerable.Empty<DgnFile>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LevelHandle
    {
        public string Name { get; internal set; }
        public LevelId LevelId { get; internal set; }
        public bool IsValid => LevelId.Value != 0;
    }

    public class EditLevelHandle : LevelHandle
    {
        public DgnLevelStatus Status { get; internal set; }
    }

    public class LevelHandleCollection : IEnumerable<LevelHandle>
    {
        internal List<LevelHandle> list;
        public IEnumerator<LevelHandle> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LevelCache
    {
        internal readonly List<LevelHandle> levels = new List<LevelHandle> { new LevelHandle { Name = "Default", LevelId = new LevelId { Value = 1 } } };
        public LevelHandle GetLevelByName(string name) => GetLevelByName(name, false);
        public LevelHandle GetLevelByName(string name, bool includeLibraries) =>
            levels.FirstOrDefault(l => l.Name == name) ?? new LevelHandle { Name = name };
        internal string NameOf(LevelId id) => levels.FirstOrDefault(l => l.LevelId.Value == id.Value)?.Name ?? "(invalid)";
    }

    public class FileLevelCache : LevelCache, IDisposable
    {
        public EditLevelHandle CreateLevel(string name)
        {
            if (string.IsNullOrEmpty(name) || levels.Any(l => l.Name == name)) return new EditLevelHandle { Name = name, Status = DgnLevelStatus.Error };
            var handle = new EditLevelHandle { Name = name, LevelId = new LevelId { Value = levels.Count + 1 } };
            levels.Add(handle);
            return handle;
        }
        /// <summary>
        /// Write does nothing here, while in MicroStation it saves the level table to the file;
        /// levels made by CreateLevel are usable at once without it.
        /// </summary>
        public void Write() { }
        public uint GetLevelCount() => (uint)levels.Count;
        /// <summary>
        /// includeLibraries is ignored, so the count covers only the drawing's own levels, the
        /// Default level among them.
        /// </summary>
        public uint GetLevelCount(bool includeLibraries) => (uint)levels.Count;
        public LevelHandleCollection GetHandles() => new LevelHandleCollection { list = levels.ToList() };
        public void Dispose() { }
    }

    public class LineStyleParameters { }

    public class ElementPropertiesSetter
    {
        uint? color, weight; LevelId? level;
        public void SetColor(uint value) { color = value; }
        public void SetWeight(uint value) { weight = value; }
        /// <summary>
        /// The line style is dropped, so Apply never sets one, unlike MicroStation, where the
        /// setter applies it along with color, weight and level.
        /// </summary>
        public void SetLinestyle(int style, LineStyleParameters parameters) { }
        public void SetLevel(LevelId value) { level = value; }
        public void Apply(Element element)
        {
            if (color.HasValue) element.color = color.Value;
            if (weight.HasValue) element.weight = weight.Value;
            if (level.HasValue) element.level = level.Value;
        }
    }

    public class TransformInfo
    {
        internal DTransform3d Transform;
        public TransformInfo(DTransform3d transform) { Transform = transform; }
    }

    public class TextBlockProperties
    {
        public TextBlockProperties(DgnModel model) { }
        public double AnnotationScale { get; set; }
        public void ClearAnnotationScale() { }
    }

    public class RunProperties
    {
        internal DgnTextStyle style;
        public RunProperties(DgnTextStyle style, DgnModel model) { this.style = style; }
    }

    public class ParagraphProperties
    {
        public ParagraphProperties(DgnModel model) { }
        public TextElementJustification Justification { get; set; }
        public double LineSpacingValue { get; set; }
    }

    /// <summary>Text as runs of one style each and line breaks; ToString gives the plain text.</summary>
    public class TextBlock
    {
        internal readonly List<(string text, string style)> runs = new List<(string, string)>();
        internal DPoint3d origin;
        DgnTextStyle style;
        public TextBlock(DgnModel model) : this(DgnTextStyle.GetSettings(model.GetDgnFile()), model) { }
        public TextBlock(DgnTextStyle style, DgnModel model) { this.style = style; }
        /// <summary>
        /// Block and paragraph properties are discarded, so annotation scale, justification and
        /// line spacing have no effect on the text, unlike MicroStation, where they shape its
        /// layout.
        /// </summary>
        public void SetProperties(TextBlockProperties properties) { }
        public void SetParagraphPropertiesForAdd(ParagraphProperties properties) { }
        public void SetRunPropertiesForAdd(RunProperties properties) { style = properties.style; }
        public void SetUserOrigin(DPoint3d point) { origin = point; }
        public void AppendText(string text) { runs.Add((text, style?.Name)); }
        public void AppendLineBreak() { runs.Add((null, null)); }
        public bool IsEmpty => !runs.Any(r => !string.IsNullOrEmpty(r.text));
        public override string ToString() => string.Concat(runs.Select(r => r.text ?? Environment.NewLine));
    }

    public class NamedGroupFlags { }

    public class NamedGroupMemberFlags
    {
        public NamedGroupPropagationFlags ForwardPropagate { get; set; }
    }

    public class NamedGroup
    {
        internal readonly string name;
        internal readonly List<long> members = new List<long>();
        readonly DgnModel model;
        /// <summary>
        /// Description and flags are dropped, and AddMember ignores its model and flags, so a group
        /// holds only element ids, with no propagation rules.
        /// </summary>
        public NamedGroup(string name, string description, NamedGroupFlags flags, DgnModel model) { this.name = name; this.model = model; }
        public void AddMember(ElementId id, DgnModel model, NamedGroupMemberFlags flags) { if (!members.Contains(id.Value)) members.Add(id.Value); }
        /// <summary>
        /// The overwrite flag is ignored; the group is just registered with its model, once.
        /// </summary>
        public void WriteToFile(bool overwrite) { if (!model.groups.Contains(this)) model.groups.Add(this); }
    }

    public class NamedGroupCollection
    {
        readonly DgnModel model;
        public NamedGroupCollection(DgnModel model) { this.model = model; }
        public NamedGroup FindByName(string name) => model.groups.FirstOrDefault(g => g.name == name);
    }

    public class NotifyMessageDetails
    {
        internal string brief, detail;
        public NotifyMessageDetails(OutputMessagePriority priority, string brief, string detail, NotifyTextAttributes attributes, OutputMessageAlert alert)
        { this.brief = brief; this.detail = detail; }
    }

    public static class NotificationManager
    {
        public static void OutputPrompt(string prompt) { Console.WriteLine("prompt " + prompt); }
        /// <summary>
        /// Only the detail text is printed; priority, brief text and alert are ignored, whereas
        /// MicroStation shows the message in its message center and can pop up an alert.
        /// </summary>
        public static void OutputMessage(NotifyMessageDetails details) { Console.WriteLine("message " + details.detail); }
    }

    public static class AccuSnap
    {
        public static bool LocateEnabled { get; set; }
        public static bool SnapEnabled { get; set; }
    }

    public class DgnButtonEvent
    {
        public DPoint3d Point { get; }
        internal DgnButtonEvent(DPoint3d point) { Point = point; }
    }

    public class DisplayPath
    {
        readonly Element element;
        internal DisplayPath(Element element) { this.element = element; }
        public Element GetCursorElement() => element;
    }

    public class HitPath : DisplayPath
    {
        internal HitPath(Element element) : base(element) { }
    }

    /// <summary>An interactive tool: the one installed last gets the data points and resets.</summary>
    public abstract class DgnTool
    {
        internal static DgnTool Active;
        public void InstallTool()
        {
            Active = this;
            OnPostInstall();
        }
        protected virtual void ExitTool() { if (Active == this) Active = null; }
        protected virtual void OnRestartTool() { }
        protected virtual void OnPostInstall() { }
        protected virtual bool OnDataButton(DgnButtonEvent ev) => false;
        protected virtual bool OnResetButton(DgnButtonEvent ev) => false;
        internal bool DataButton(DgnButtonEvent ev) => OnDataButton(ev);
        internal bool ResetButton(DgnButtonEvent ev) => OnResetButton(ev);
    }

    public abstract class DgnElementSetTool : DgnTool
    {
        /// <summary>How far (drawing units) from an alignment a data point may lie to locate it.</summary>
        internal const double LocateTolerance = 10;
        /// <summary>
        /// BeginPickElements does nothing, and nothing in this class calls OnElementModify, unlike
        /// MicroStation, which runs it for each picked element.
        /// </summary>
        protected void BeginPickElements() { }
        public virtual StatusInt OnElementModify(Element element) => StatusInt.Success;

        /// <summary>Locates the alignment nearest the point, sampled every metre along its geometry.</summary>
        protected HitPath DoLocate(DgnButtonEvent ev, bool newSearch, int complexComponent)
        {
            Alignment best = null;
            double bestDistance = LocateTolerance;
            foreach (Alignment alignment in MstnPlatformNET.Session.Instance.GetActiveDgnModel().Geometry.alignments)
            {
                double length = alignment.LinearGeometry.Length;
                for (double s = 0; s <= length + 1; s += 1)
                {
                    DPoint3d p = alignment.LinearGeometry.GetPointAtDistanceOffset(Math.Min(s, length), 0).Coordinates;
                    double d = Math.Sqrt((p.X - ev.Point.X) * (p.X - ev.Point.X) + (p.Y - ev.Point.Y) * (p.Y - ev.Point.Y));
                    if (d < bestDistance) { bestDistance = d; best = alignment; }
                }
            }
            return best == null ? null : new HitPath(best.element);
        }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    using Bentley.MstnPlatformNET;

    public class Element
    {
        internal uint color, weight;
        internal LevelId level;
        internal string kind = "element";
        internal DgnModel model;
        public ElementId ElementId { get; internal set; }
        public Element ParentElement { get; internal set; }

        internal void CopyProperties(Element template)
        {
            if (template == null) return;
            color = template.color; weight = template.weight; level = template.level;
        }

        /// <summary>
        /// The base class ignores transforms; here only lines and texts move.
        /// </summary>
        public virtual void ApplyTransform(TransformInfo transform) { }

        public StatusInt AddToModel()
        {
            // The element always goes to the active model, whatever model it was created with,
            // while MicroStation adds it to that model; ids follow the element count from 1000, so
            // the third element added gets 1002.
            model = Session.Instance.GetActiveDgnModel();
            ElementId = new ElementId { Value = model.elements.Count + 1000 };
            model.elements.Add(this);
            return StatusInt.Success;
        }

        public override string ToString()
        {
            string groups = string.Join(",", model.groups.Where(g => g.members.Contains(ElementId.Value)).Select(g => g.name));
            return $"{kind} level={model.file.levels.NameOf(level)} color={color} groups={groups}";
        }
    }

    public class LineElement : Element
    {
        internal DSegment3d segment;
        public LineElement(DgnModel model, Element template, DSegment3d segment)
        {
            kind = "line";
            this.segment = segment;
            CopyProperties(template);
        }
        public override void ApplyTransform(TransformInfo transform)
        {
            segment = new DSegment3d(transform.Transform.Multiply(segment.StartPoint), transform.Transform.Multiply(segment.EndPoint));
        }
    }

    public class TextHandlerBase : Element
    {
        internal TextBlock text;
        internal double rotation;
        public static TextHandlerBase CreateElement(TextHandlerBase template, TextBlock textBlock)
        {
            var element = new TextHandlerBase { kind = "text", text = textBlock };
            element.CopyProperties(template);
            return element;
        }
        public override void ApplyTransform(TransformInfo transform)
        {
            text.origin = transform.Transform.Multiply(text.origin);
            rotation += transform.Transform.RotationDegrees;
        }
        public override string ToString() =>
            base.ToString() + " text=\"" + text.ToString().Replace("\r\n", "\n").Replace("\n", " | ") + "\"";
    }
}
