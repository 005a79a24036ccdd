/*
 * Collects the named final alignments of the active geometric model, cuts each alignment's curves
 * into groups and draws one table per group. KresliTabulky drives the run. GetAlignments filters
 * the alignments. CreateFlexiTables uses GetLinearElements and the one-letter signs from
 * GetLinearElementSignum to split groups at lines and at each change of turning direction.
 * NamedGroups adds drawn elements to a group in the active model and creates the group by name on
 * first use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.GeometryNET;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using System.Collections;


using Bentley.CifNET.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools.CesTabs
{
    public class TabOblukovCiest
    {
        /// <summary>
        /// Returns without drawing when the user answers No. The question text takes the Slovak
        /// noun form by count: 1 gets the singular, 2 to 4 the second form, and 5 or more the
        /// third.
        /// </summary>
        public static void KresliTabulky()
        {
            List<Alignment> als = GetAlignments();
            if (als == null || als.Count == 0) MessageBox.Show("Žiadna geometria sa nenašla", "Upozornenie");
            else
            {

                string mess = string.Format("Našla sa {0} geometria.\r\nVykresliť pre ňu tabuľky oblúkov?", als.Count);
                if (als.Count >= 2 && als.Count <= 4) mess = string.Format("Našli sa {0} geometrie.\r\nVykresliť pre ne tabuľky oblúkov?", als.Count);
                if (als.Count >= 5) mess = string.Format("Našlo sa {0} geometrií.\r\nVykresliť pre ne tabuľky oblúkov?", als.Count);

                if (MessageBox.Show(mess, "Tabuľky cestných oblúkov", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                foreach (Alignment al in als)
                {
                    List<FlexiTable> ftks = CreateFlexiTables(al);

                    foreach (FlexiTable table in ftks)
                    {
                        table.DrawTable();
                    }

                }
            }


        }


        /// <summary>
        /// Returns null when the active geometric model is missing. Otherwise it returns a list,
        /// possibly empty, of final alignments with a non-empty name, and the caller treats null
        /// and empty alike.
        /// </summary>
        public static List<Alignment> GetAlignments()
        {
            List<Alignment> als = new List<Alignment>();


            ConsensusConnection cc = new ConsensusConnection(Session.Instance.GetActiveDgnModelRef());
            if (cc == null) return null;

            GeometricModel gm = cc.GetActiveGeometricModel();
            if (gm == null) return null;

            foreach (Alignment item in gm.Alignments)
            {
                if (!item.IsFinalElement)
                { }
                else
                {
                    if (item.Name == null || item.Name == "")
                    {
                        continue;
                    }

                    als.Add(item);
                }
            }
            return als;
        }

        public static List<LinearElement> GetLinearElements(Alignment al)
        {

            LinearElement[] les = new LinearElement[0];
            List<LinearElement> relevantles = new List<LinearElement>();

            // When the geometry is not a LinearComplex the cast throws, and the whole geometry is
            // taken as its single element.
            try
            {
                LinearComplex lc = (LinearComplex)al.LinearGeometry;
                les = lc.GetSubLinearElements();
            }
            catch
            {
                les = new LinearElement[1];
                les[0] = al.LinearGeometry;
            }

            foreach (LinearElement le in les)
            {
                if ( le is Bentley.CifNET.LinearGeometry.Line ||
                    le is Bentley.CifNET.LinearGeometry.Spiral ||
                    le is Bentley.CifNET.LinearGeometry.CircularArc)
                {
                    relevantles.Add(le);
                }
            }
            return relevantles;
            
        }

        /// <summary>
        /// Encodes an element as one character: "|" for anything that is not a curve, S for a
        /// spiral and C for an arc. The letter is upper case for a positive sweep angle and lower
        /// case for zero or negative.
        /// </summary>
        public static string GetLinearElementSignum(LinearElement element)
        {
            string signum = "|";
            if (element is Spiral)
            {
                signum = (((Spiral)element).SweepAngle > 0.0) ? "S" : "s";
            }
            if(element is CircularArc)
            {
                signum = (((CircularArc)element).SweepAngle > 0.0) ? "C" : "c";
            }
            return signum;
        }

        /// <summary>
        /// Returns 1 for a curve with negative sweep, -1 for a curve with zero or positive sweep,
        /// and 0 for any other element.
        /// </summary>
        public static double GetLinearElementSpin(LinearElement element)
        {
            if (element is Spiral) return (((Spiral)element).SweepAngle < 0.0) ? 1 : -1; 
            else if (element is CircularArc) return (((CircularArc)element).SweepAngle < 0.0) ? 1 : -1;
            else return 0.0;
        }

        /// <summary>
        /// True only when both signs are letters of opposite case, e.g. "C" then "s". A "|" always
        /// gives false, because lines already close a table in CreateFlexiTables.
        /// </summary>
        private static bool IsRotationChanged(string A, string B)
        {
            char rotA = A[0];
            char rotB = B[0];

            if (!char.IsLetter(rotA) || !char.IsLetter(rotB)) return false;
            else if (char.IsUpper(rotA) && char.IsUpper(rotB)) return false;
            else if (char.IsLower(rotA) && char.IsLower(rotB)) return false;
            else return true;
        }

        /// <summary>
        /// A line ends the current group, and so does a curve that turns the other way from the
        /// curve before it. For S C S s c s the result is two tables, S C S and s c s, and the same
        /// two come out with a line between them. Empty tables are never added.
        /// </summary>
        public static List<FlexiTable> CreateFlexiTables(Alignment al)
        {
            List<FlexiTable> tables = new List<FlexiTable>();
            List<LinearElement> linEs = GetLinearElements(al);
            FlexiTable table = new FlexiTable();
            int i = 0;
            while (i < linEs.Count)
            {
                string signum = GetLinearElementSignum(linEs[i]);
                if (signum == "|")
                {
                    if (table.segments.Count > 0)
                    {
                        tables.Add(table);
                        table = new FlexiTable();
                    }
                }
                else
                {
                    // When the rotation changes, the previous curve is already in the current
                    // table, so the table closed here is never empty.
                    if (i > 0)
                    {
                        string signumBefore = GetLinearElementSignum(linEs[i - 1]);
                        if (IsRotationChanged(signumBefore, signum))
                        {
                            tables.Add(table);
                            table = new FlexiTable();
                        }
                    }
                    FlxSegment segment = new FlxSegment();
                    segment.linEle = linEs[i];
                    table.segments.Add(segment);
                }

                i++;
            }

            if (table.segments.Count > 0)
            {
                tables.Add(table);
            }

            // The ++i inside Format both advances the loop and supplies the suffix, so alignment A
            // gets tables A-T1, A-T2 and so on.
            i = 0;

            while (i < tables.Count)
            {
                tables[i].AliNamedGroup = al.Name;
                tables[i].Name = string.Format("{0}-T{1}",al.Name, ++i);
               
            }

            return tables;
        }



        

    }

    public static class NamedGroups
    {

        /// <summary>
        /// Finds or creates the group with default flags, adds every element id with default member
        /// flags, then writes the group to the file.
        /// </summary>
        public static NamedGroup AddToNamedGroup(this IEnumerable<Element> elements, string groupName, string description)
        {
            DgnModel doc = Session.Instance.GetActiveDgnModel();
            NamedGroupCollection ngs = new NamedGroupCollection(doc);
            NamedGroup ng = ngs.FindByName(groupName);
            if (ng == null)
            {
                NamedGroupFlags NamedGroupFlags = new NamedGroupFlags();
                ng = new NamedGroup(groupName, description, NamedGroupFlags, doc);
            }

            NamedGroupMemberFlags memFlags = new NamedGroupMemberFlags();
            foreach (Element e in elements)
                ng.AddMember(e.ElementId, doc, memFlags);
            
            ng.WriteToFile(true);

            return ng;
        }

        public static NamedGroup AddToNamedGroup(this Element ele, string groupName, string description)
        {
            // Returns null without grouping when tab_ngroups is off. The collection overload above
            // makes no such check.
            if (!Vars.Instance().tab_ngroups) return null;

            DgnModel doc = Session.Instance.GetActiveDgnModel();
            NamedGroupCollection ngs = new NamedGroupCollection(doc);
            NamedGroup ng = ngs.FindByName(groupName);
            if (ng == null)
            {
                NamedGroupFlags NamedGroupFlags = new NamedGroupFlags();
                ng = new NamedGroup(groupName, description, NamedGroupFlags, doc);
            }

            NamedGroupMemberFlags memFlags = new NamedGroupMemberFlags();
                memFlags.ForwardPropagate = NamedGroupPropagationFlags.IfSelected;
                ng.AddMember(ele.ElementId, doc, memFlags);
            ng.WriteToFile(true);


            return ng;
        }
    }

    

}
