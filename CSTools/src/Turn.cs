/*
 * Builds Turn objects, each a run of linear elements taken from one rail table, with nodes at the
 * element boundaries. TurnsCreator parses the alignment through RailAliTables and copies each
 * table's elements by index into a Turn. It then names the turns per alignment and attaches the
 * cant station points found at each node's stationing.
 */
using Bentley.CifNET.GeometryModel.SDK;
using Bentley.CifNET.LinearGeometry;
using Bentley.GeometryNET;
using System;
using System.Collections.Generic;

namespace CSTools
{
    public class Turn {
        public List<LinearElement> linearElements;
        public List<AliNode> turnnodes;
        public string AlignmentName;
        public string TableName;
        public Hand hand;

        public Turn() {
            this.linearElements = new List<LinearElement>();
            this.turnnodes = new List<AliNode>();
        }
        /// <summary>
        /// Encodes each element as one letter, lowercase for a right hand and uppercase otherwise:
        /// arcs give a, clothoids c, parabolas p and other spirals x. Any element that is not a
        /// CircularArc is cast to Spiral, so the list must hold only arcs and spirals.
        /// </summary>
        public string GetDNA() {
            string ret = string.Empty;
            foreach (LinearElement e in this.linearElements) {
                if (e is CircularArc) {
                    ret += GG.GetElementHand(e) == Hand.Right ? "a" : "A"; 
                }
                else {
                    Spiral s = (Spiral)e;
                    if (s.SpiralType == SpiralType.Clothoid) ret += GG.GetElementHand(e) == Hand.Right ? "c" : "C";
                    else if (s.SpiralType == SpiralType.Parabola) ret += GG.GetElementHand(e) == Hand.Right ? "p" : "P";
                    else ret += "x";
                }
            }
            return ret;
        }

        /// <summary>
        /// The first call adds a start node and takes the turn's hand from that element. Every call
        /// adds an end node, so n elements give n + 1 nodes.
        /// </summary>
        public void AddElement(List<LinearElement> elements, int index) {
            if (this.turnnodes.Count == 0) {
                this.turnnodes.Add(new AliNode() { stationing = Stanicenie(elements, index) });
                this.hand = GG.GetElementHand(elements[index]);
            }
            this.linearElements.Add(elements[index]);
            this.turnnodes.Add(new AliNode() { stationing = Stanicenie(elements, index) + elements[index].Length });
        }

        /// <summary>
        /// Sums the lengths of the elements before index. Lengths 100, 50 and 80 give 150 for index
        /// 2, and an index past the end gives 0.
        /// </summary>
        static double Stanicenie(List<LinearElement> linear_elements, int index) {
            if (!(index<linear_elements.Count)) return 0;
            double stationing = 0;
            for (int i=0; i<index; i++) {
                stationing += linear_elements[i].Length;
            }
            return stationing;
        }

    }
    public class TurnsCreator {
        public static List<Turn> CreateRailTurns(Alignment alignment) {
            RailAliTables tables_info = new RailAliTables(alignment);

            List<Turn> turns = new List<Turn>();
            List<LinearElement> elements = AlignmentHelper.GetLinearElements(alignment);
            Turn turn;
            foreach (Table t in tables_info.tables) {
                turn = new Turn();
                foreach (MyLinearElement me in t.meelements) {
                    turn.AddElement(elements, me.idx);
                }
                turns.Add(turn);
            }
            // n is incremented inside the format call, so names start at 1: alignment "A" gives
            // "A-T1", "A-T2" and so on.
            int n = 0;
            while (n < turns.Count) {
                turns[n].AlignmentName = alignment.Name;
                turns[n].TableName = string.Format("{0}-T{1}", alignment.Name, ++n);
            }
            foreach (Turn t in turns) {
                foreach (AliNode node in t.turnnodes) {
                    node.cantStationPoints = TurnsCreator.FindCantStationPoints(alignment, node.stationing);
                }
            }
            return turns;
        }
        /// <summary>
        /// Works like RailAliTables.FindCantStationPoints, but with a fixed absolute tolerance of
        /// 1e-5 on the station.
        /// </summary>
        public static List<CantStationPoint> FindCantStationPoints(Alignment alignment, double station) {
            List<CantStationPoint> stpts = new List<CantStationPoint>();
            foreach (Cant c in alignment.Cants) {
                foreach (CantStationPoint pt in c.CantStationPoints) {
                    if (Math.Abs(pt.Station - station) < 1e-5) stpts.Add(pt);
                }
            }
            stpts.Sort((CantStationPoint x, CantStationPoint y) => x.DesignSpeed.CompareTo(y.DesignSpeed));
            return stpts;
        }
    }
}
