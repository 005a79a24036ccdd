/*
 * Reads the active speed table of an alignment into up to Maxcount speed schemes. Each scheme
 * holds one design speed per speed section, ordered by station. Setup builds the schemes column by
 * column and stops at the first index whose speed in the first section is zero.
 * SetIndexesFromCants then renames the schemes from matching cant names. GetDesignSpeedAtStation
 * returns the section that applies at a station, which the rail tables use for speeds and ramp
 * ratios.
 */
using Bentley.CifNET.GeometryModel.SDK;
using System.Collections.Generic;
using System.Linq;

namespace CSTools.RailTables
{
    public class SpeedSchemes
    {
        private Alignment alignment;
        public List<SpeedScheme> items;
        public int Count { get { return items.Count; } }
        public SpeedSchemes(Alignment alignment)
        {
            this.alignment = alignment;
            items = new List<SpeedScheme>();
            Setup();
        }
        void Setup()
        {
            // If there is no speed table or it has no sections, items stays empty and Count is 0.
            if (alignment.ActiveSpeedTable == null || alignment.ActiveSpeedTable.SpeedSections == null || alignment.ActiveSpeedTable.SpeedSections.Count() == 0) return;
            IEnumerable<SpeedSection> speedSections= alignment.ActiveSpeedTable.SpeedSections;
            for (int i = 0; i < Maxcount; i++)
            {
                SpeedScheme speedScheme = new SpeedScheme();
                speedScheme.NameIndex = $"{i}";
                // Each section must hold at least i + 1 design speeds, or ElementAt throws.
                if (speedSections.ElementAt(0).DesignSpeeds.ElementAt(i).Start == 0) // VZdy podla prveho useku; prvý už musí mať nenulovú projektovú
                {
                    break;
                }
                // Scheme i takes the i-th design speed of every section together with that
                // section's station.
                foreach (SpeedSection speedSection in speedSections)
                {
                    SectionDesignSpeed sectionDesignSpeed = new SectionDesignSpeed();
                    sectionDesignSpeed.designSpeed = speedSection.DesignSpeeds.ElementAt(i);
                    sectionDesignSpeed.Station = speedSection.Station;
                    speedScheme.sectionDesignSpeeds.Add(sectionDesignSpeed);
                }
                items.Add(speedScheme);
            }
            SetIndexesFromCants();
        }

        /// <summary>
        /// For each scheme, the first cant whose DesignSpeedIndex matches sets NameIndex from the
        /// text after the last "V", with leading underscores trimmed. For example, "Cant_V_2" gives
        /// "2" and "CantV" gives "". A name with no "V" gives LastIndexOf = -1, so the whole name
        /// is used. Schemes without a matching cant keep their numeric index.
        /// </summary>
        void SetIndexesFromCants()
        {
            for (int i = 0; i < Count; i++)
            {
                foreach (var cant in alignment.Cants)
                {
                    if (cant.DesignSpeedIndex == i)
                    {
                        int NameLastIndex = cant.Name.LastIndexOf("V");
                        string index = "";
                        if (cant.Name.Length - 1 == NameLastIndex) items[i].NameIndex = "";
                        if (cant.Name.Length - 1 > NameLastIndex)
                        {
                            index = cant.Name.Substring(NameLastIndex + 1).TrimStart('_');
                            items[i].NameIndex = index;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maxcount is the upper limit on the number of schemes Setup creates.
        /// </summary>
        public static int Maxcount = 5;
    }
    public class SpeedScheme
    {
        public string NameIndex;
        public List<SectionDesignSpeed> sectionDesignSpeeds;
        public string Name { get { return "V" + NameIndex; } }

        public SpeedScheme()
        {
            sectionDesignSpeeds = new List<SectionDesignSpeed>();
        }
        /// <summary>
        /// This returns the last section whose start station does not exceed the given station,
        /// assuming sections are in ascending station order. For example, with stations 0, 500 and
        /// 1200, station 800 returns the 500 section. Stations before the second section return
        /// section 0, and stations past the last section return the last one. An empty list throws.
        /// </summary>
        public SectionDesignSpeed GetDesignSpeedAtStation(double station)
        {
            int lastI=0;
            for (int i = 1; i < sectionDesignSpeeds.Count; i++)
            {
                lastI = i;
                if (sectionDesignSpeeds[i].Station > station)
                {
                    return sectionDesignSpeeds[i - 1];
                }
            }
            return sectionDesignSpeeds[lastI];
        }
    }
    public class SectionDesignSpeed
    {
        public double Station;
        public Bentley.CifNET.GeometryModel.SDK.DesignSpeed designSpeed;
        /// <summary>
        /// The speed is converted to km/h by multiplying by 3.6 and formatted with no decimals.
        /// </summary>
        public string V { get { return GG.CvD2S_(designSpeed.Start * 3.6, 0); } }
    }
}
