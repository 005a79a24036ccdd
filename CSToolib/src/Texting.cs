/*
 * Turns short markup strings into formatted text blocks for the active model. Callers set the six
 * public style names, then call UseItalic to copy them into the private names that MakeTextBlock
 * actually reads. Markup can then be built with the helpers (N2, I23N2, ...) or written by hand.
 * MakeTextBlock resolves each style name through GetDgnTextStyleElseActive, which asks
 * TextStyleMaster and falls back to the file's active style.
 */
using System;

namespace CSToolib
{
    using Bentley.DgnPlatformNET;
    using Bentley.MstnPlatformNET;
    using Properties;

    public class Texting
    {
        public static string textStyleName_N1;
        public static string textStyleName_N2;
        public static string textStyleName_N3;

        public static string textStyleName_I1;
        public static string textStyleName_I2;
        public static string textStyleName_I3;

        private static string txStName_N1;
        private static string txStName_N2;
        private static string txStName_N3;

        private static string txStName_I1;
        private static string txStName_I2;
        private static string txStName_I3;

        public static string GetPlainText(string esctext)
        {
            var tb = MakeTextBlock(esctext);

            return tb.ToString();
        }

        /// <summary>
        /// When useItalic is false, each italic code maps to the normal style of the same size, so
        /// "^I2R=" renders like "^N2R=". Call this again after changing any public name.
        /// </summary>
        public static void UseItalic(bool useItalic)
        {
            txStName_N1 = textStyleName_N1;
            txStName_N2 = textStyleName_N2;
            txStName_N3 = textStyleName_N3;

            txStName_I1 = useItalic ? textStyleName_I1 : textStyleName_N1;
            txStName_I2 = useItalic ? textStyleName_I2 : textStyleName_N2;
            txStName_I3 = useItalic ? textStyleName_I3 : textStyleName_N3;
        }

        public static TextBlock MakeTextBlock(string escapedtext)
        {
            var dgnModel = Session.Instance.GetActiveDgnModel();
            var result = new TextBlock(dgnModel);

            ParagraphProperties paragraphProperties = new ParagraphProperties(dgnModel)
            {
                Justification = TextElementJustification.CenterTop,
                LineSpacingValue = 3000.0
            };

            result.SetParagraphPropertiesForAdd(paragraphProperties);

            DgnTextStyle textStyle = null;
            const char delimiter = '^';
            // Each '^' starts a part whose first two characters are a code and whose remaining
            // characters are its text. RemoveEmptyEntries drops the empty part before the leading
            // '^'. For "^I2R=^I3300^N2 m" the parts are "I2R=", "I3300" and "N2 m", which give the
            // runs "R=", "300" and " m".
            string[] parts = escapedtext.Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string p in parts)
            {
                string textStyleName = "";
                // A part shorter than two characters makes Substring throw. An unlisted code
                // leaves the name empty, but its first two characters are still dropped from the
                // text.
                switch (p.Substring(0, 2))
                {
                    case "N1":
                        textStyleName = txStName_N1;
                        break;
                    case "I1":
                        textStyleName = txStName_I1;
                        break;
                    case "N2":
                        textStyleName = txStName_N2;
                        break;
                    case "I2":
                        textStyleName = txStName_I2;
                        break;
                    case "N3":
                        textStyleName = txStName_N3;
                        break;
                    case "I3":
                        textStyleName = txStName_I3;
                        break;
                    case "Br":
                        result.AppendLineBreak();
                        continue;
                }

                textStyle = GetDgnTextStyleElseActive(textStyleName);

                // Run properties must be set before AppendText so that the text takes this part's
                // style.
                result.SetRunPropertiesForAdd(new RunProperties(textStyle, dgnModel));

                result.AppendText(p.Substring(2));
            }

            return result;
        }

        public static DgnTextStyle GetDgnTextStyleElseActive(string texStyleName)
        {
            var result = TextStyleMaster.GetTextStyle(texStyleName);
            if (result == null)
            {
                // A name found nowhere yields the active style settings of the file that holds the
                // active model.
                result = DgnTextStyle.GetSettings(Session.Instance.GetActiveDgnModel().GetDgnFile());
            }

            return result;
        }

        public static string N121(string s1, string s2, string s3)
        {
            return $"^N1{s1}^N2{s2}^N1{s3}";
        }

        public static string N232(string s1, string s2, string s3)
        {
            return $"^N2{s1}^N3{s2}^N2{s3}";
        }

        public static string N2(string s1)
        {
            return $"^N2{s1}";
        }

        public static string N23(string s1, string s2)
        {
            return $"^N2{s1}^N3{s2}";
        }

        /// <summary>
        /// These helpers only concatenate, so any input that contains '^' would start a new part.
        /// </summary>
        public static string I12N1(string i1, string i2, string n1)
        {
            return $"^I1{i1}^I2{i2}^N1{n1}";
        }

        public static string I23N2(string i2, string i3, string n2)
        {
            return $"^I2{i2}^I3{i3}^N2{n2}";
        }

        public static string I2N2(string i2, string n2)
        {
            return $"^I2{i2}^N2{n2}";
        }

        public static string I23(string s1, string s2)
        {
            return $"^I2{s1}^I3{s2}";
        }
    }
}
