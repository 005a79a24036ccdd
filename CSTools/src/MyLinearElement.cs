/*
 * Pairs one linear element of an alignment with its index, its character in the alignment's DNA
 * string, its start station and its transition type. GetAllMyLinearElements builds one entry per
 * element, in alignment order, from AlignmentHelper.GetAllLinearElements and DNA.GetDna.
 */
using System.Collections.Generic;

using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.GeometryModel.SDK;

namespace CSTools
{
    public class MyLinearElement
    {
        public string letter;
        public int idx;
        public LinearElement element;
        public double station;
        public ICantPoint.TransitionType transition;

        public MyLinearElement(string dna, int index, List<LinearElement> linearElements)
        {
            // The DNA string needs a character for every element index; a shorter string makes
            // Substring throw.
            this.letter = dna.Substring(index, 1);
            this.idx = index;
            this.element = linearElements[idx];
            this.station = GG.Stanicenie(linearElements, idx);
            this.transition = GG.GetTransition(element);
        }
        
        public static List<MyLinearElement> GetAllMyLinearElements(Alignment alignment)
        {
            List<MyLinearElement> myLinearElements = new List<MyLinearElement>();
            List<LinearElement> linearElements = AlignmentHelper.GetAllLinearElements(alignment);
            string dna = DNA.GetDna(alignment);
            // An empty DNA string makes the method return null rather than an empty list.
            if (dna == string.Empty) return null;
            for (int n = 0; n < linearElements.Count; ++n)
            {
                MyLinearElement melement = new MyLinearElement(dna, n, linearElements);
                myLinearElements.Add(melement);
            }
            return myLinearElements;
        }
        

    }
}
