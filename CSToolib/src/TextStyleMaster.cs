/*
 * Finds a text style by exact name, first in the active file and then in the working and seed
 * libraries, and returns the first match or null.
 */
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using CSToolib.Properties;

namespace CSToolib
{
    public class TextStyleMaster
    {
        public static DgnTextStyle GetTextStyle(string textStyleName)
        {
            var activeDgnFile       = Session.Instance.GetActiveDgnFile();
            TextStyleCollection col = activeDgnFile.GetTextStyles();

            foreach (DgnTextStyle item in col)
                if (item.Name == textStyleName)
                    return item;

            var iter = new DgnLibIterator(DgnLibSelector.WorkingAndSeedLibraries);

            foreach (DgnFile file in iter)
            {
                col = file.GetTextStyles();

                foreach (DgnTextStyle item in col)
                    if (item.Name == textStyleName)
                    {
                        // A library match is copied into the active file and made its active style
                        // settings, so a hit here changes the active style while a hit in the
                        // active file does not.
                        item.Add(activeDgnFile);
                        DgnTextStyle.ReplaceSettings(item, Session.Instance.GetActiveDgnModel().GetDgnFile());

                        return item;
                    }
            }

            Logger.Instance.Write(false, Resources.Textový_štýl_sa_nenašiel + ": '" + textStyleName + "'");

            return null;
        }
    }
}
