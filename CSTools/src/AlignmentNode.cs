/*
 * Holds one station on an alignment with its linked linear element, its transition type and all
 * cants at that point; the constructor starts with an empty cant list and no element.
 */
using System.Collections.Generic;

using Bentley.DgnPlatformNET;
using Bentley.CifNET.SDK;
using Bentley.CifNET.GeometryModel.SDK;

using Bentley.CifNET.LinearGeometry;
using Bentley.CifNET.SDK.Edit;

namespace CSTools
{
    public class AlignmentNode
    {
        public double Station;
        public MyLinearElement myLinearElement; // predchádýza tento node
        public ICantPoint.TransitionType Transition;
        public List<Cant> Cants; // Všetky prevýšenia ktory sú v tomto bode

        /// <summary>
        /// Returns the linked element's length, or zero when no element is linked, as is the case
        /// right after construction.
        /// </summary>
        public double LengthToNextNode
        {
            get
            {
                if (myLinearElement != null)
                    return myLinearElement.element.Length;
                else
                    return 0;
            }
        }

        public AlignmentNode()
        {
            Cants = new List<Cant>();
            this.myLinearElement = null;
        }
    }
}
