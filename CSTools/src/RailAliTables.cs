/*
 * Splits a rail alignment into description tables by reading its DNA string, one character per
 * linear element. The constructor loads the elements and runs CheckAndBuild. That gets the DNA,
 * runs DNA.SequenceChecker, and then DnaParser builds the tables while TurnNodesSetup adds
 * stationed nodes with matching cant points. AllRight records whether every step passed, and
 * protocol holds the reason when one fails.
 */
using System;
using System.Collections.Generic;
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;

namespace CSTools
{
    /// <summary>
    /// konstruktor nacita tabulky a skontroluje vyhovujucnost DNA sekvencie
    /// </summary>
    public class RailAliTables {
        public Alignment alignment;
        public List<LinearElement> linear_elements;
        public string dna;
        public List<Table> tables;
        private int cislo_tabulky;
        public string protocol;
        public bool AllRight;

        public RailAliTables(Alignment alignment) {
            this.alignment = alignment;
            this.linear_elements = AlignmentHelper.GetLinearElements(alignment);
            this.AllRight = CheckAndBuild();
        }
        /// <summary>
        /// Resets tables and the counter first, so the table list exists even when an early check
        /// fails.
        /// </summary>
        bool CheckAndBuild() {
            this.tables = new List<Table>();
            this.cislo_tabulky = 0;

            this.dna = DNA.GetDna(this.alignment);
            if (this.dna.Length == 0) return false;

            if (!DNA.SequenceChecker(this.alignment, out this.protocol)) {
                return false;
            }

            if (!this.DnaParser()) return false;
            return true;
        }
        /// <summary>
        /// priznak counts how many tables took the element at each DNA position. In the first pass,
        /// each arc ('a' or 'A') opens a table holding the preceding and following neighbours
        /// wherever DNA.IsSpiral holds, plus the arc itself. For example, with spirals at 1 and 3
        /// around an arc at 2, T1 gets indices 1, 2 and 3, and the loop resumes at 4.
        /// </summary>
        bool DnaParser() {
            int[] priznak = new int[this.dna.Length];
            for (int i = 0; i < priznak.Length; i++) priznak[i] = 0;

            for (int i = 0; i < this.dna.Length; i++) {
                if (char.ToLower(this.dna[i]) == 'a') 
                {
                    this.Nextab();
                    if (i > 0 && DNA.IsSpiral(this.dna[i - 1])) {
                        this.AddEle(i - 1);
                        priznak[i - 1]++;
                    }
                    this.AddEle(i);
                    priznak[i]++;
                    if (i < dna.Length - 1 && DNA.IsSpiral(this.dna[i + 1])) {
                        this.AddEle(++i);
                        priznak[i]++;
                    }
                }
            }
            /* kontrola prechodov klotoid/kubickych parabol s rozdielnou ruku */
            for (int i = 0; i < this.dna.Length - 1; i++) {
                switch (this.dna.Substring(i, 2)) {
                    case "cc":
                    case "CC":
                    case "pp":
                    case "PP":
                        if (priznak[i] == 0 || priznak[i + 1] == 0) {
                            this.Nextab();
                            this.AddEle(i);
                            this.AddEle(i + 1);
                            priznak[i]++;
                            priznak[i + 1]++;
                        }
                        break;
                    default: break;
                }
            }
            // vypis neobsiahnutych DNA elementov
            string s = string.Empty;
            // Any uncovered position other than '-' fails the parse. The resulting list replaces
            // whatever SequenceChecker wrote to protocol.
            for (int i = 0; i < priznak.Length; i++)
                if (priznak[i] == 0 && this.dna[i] != '-') {
                    s += string.Format("Element s indexom {0} nebol zahrnutý do tabuliek\r\n", i);
                }
            if (s.Length > 0) {
                this.protocol = s;
                return false;
            }
            TurnNodesSetup();

            return true;
        }
        /// <summary>
        /// Pre-increments the counter, so tables are numbered from 1. AddEle always appends to the
        /// newest table, so Nextab must be called first.
        /// </summary>
        void Nextab() {
            this.tables.Add(new Table(this.dna, ++this.cislo_tabulky, this.alignment));
        }
        void AddEle(int idx) {
            this.tables[this.tables.Count - 1].meelements.Add(new MyLinearElement(this.dna, idx, this.linear_elements));
        }
        /// <summary>
        /// Adds one node at the start station of each element plus one at the end of the last, so n
        /// elements give n + 1 nodes. Every table has at least one element, because DnaParser calls
        /// AddEle right after each Nextab.
        /// </summary>
        void TurnNodesSetup() {
            foreach (Table t in this.tables) {
                t.alinodes = new List<AliNode>();
                AliNode n;
                foreach (MyLinearElement e in t.meelements) {
                    n = new AliNode();
                    n.stationing = e.station;
                    n.cantStationPoints = FindCantStationPoints(this.alignment, n.stationing);
                    t.alinodes.Add(n);                
                }
                MyLinearElement last = t.meelements[t.meelements.Count - 1];
                
                n = new AliNode();
                n.stationing = last.station + last.element.Length;
                n.cantStationPoints = FindCantStationPoints(this.alignment, n.stationing);
                t.alinodes.Add(n);
            }

        }
        /// <summary>
        /// Collects points from all cants whose station matches under Thresholds.AreLengthsSame and
        /// sorts them by ascending design speed. No match gives an empty list.
        /// </summary>
        public static List<CantStationPoint> FindCantStationPoints(Alignment alignment, double station) {
            List<CantStationPoint> stpts = new List<CantStationPoint>();
            foreach (Cant c in alignment.Cants) {
                foreach (CantStationPoint pt in c.CantStationPoints) {
                    if (Thresholds.AreLengthsSame(pt.Station, station)) stpts.Add(pt);
                }
            }
            stpts.Sort(( CantStationPoint x, CantStationPoint y) => x.DesignSpeed.CompareTo(y.DesignSpeed));
            return stpts;
        }

        /// <summary>
        /// Prints a header line followed by each table's letters. Two tables give the header plus "
        /// T1=...,T2=...": the first entry gets a space, later entries a comma. Trim removes the
        /// trailing line break when there are no tables.
        /// </summary>
        public string PrintRozdelenieDoTabuliek() {
            string s = string.Format("Popísanie geometrie je vykonané {0} tabuľkami:\r\n", this.tables.Count);
            string colon = " ";
            foreach (Table t in this.tables) {
                s += string.Format("{0}T{1}=", colon, t.table_number);
                foreach (MyLinearElement m in t.meelements) {
                    s += m.letter;
                }
                colon = ",";
            }
            return s.Trim();
        }
    } // end of RailAliTables
    public partial class Table {
        string dna;
        public Hand hand;
        /// <summary>
        /// The table number is used in both names: number 3 on alignment "X" gives tableName "T3"
        /// and fullTableName "X-T3".
        /// </summary>
        public Table(string _dna, int _cislo_tabulky, Alignment alignment) {
            this.meelements = new List<MyLinearElement>();
            this.dna = _dna;
            this.table_number = _cislo_tabulky;
            this.alignment = alignment;
            this.tableName = string.Format("T{0}", this.table_number);
            this.alignName = alignment.Name;
            this.fullTableName = string.Format("{0}-T{1}", this.alignName, this.table_number);
        }
        public string GetDna() {
            string s = string.Empty;
            foreach (MyLinearElement e in this.meelements) {
                s += e.letter;
            }
            return s;
        }
    }
public class Sequence
    {
        public static string Check(string dna) {
            string s = string.Empty;
            return s;
        }

    }
}
