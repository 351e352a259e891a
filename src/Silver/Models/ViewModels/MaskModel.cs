using System.Text;

namespace Silver.Models.ViewModels
{
    /// <summary>
    /// A sample input mask with the text it stands for and the result of applying it to a sample input.
    /// </summary>
    public class MaskModel
    {
        private const string MaskElements = "09#LAa&C?";

        /// <summary>
        /// Gets or sets what the mask is for.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        public string Mask { get; set; }

        /// <summary>
        /// Gets or sets the mask applied to a sample input.
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Gets the sample masks.
        /// </summary>
        public static List<MaskModel> SampleMasks { get; } = new List<MaskModel>
        {
            Sample("Phone number", "(999) 000-0000", "5551234567"),
            Sample("Date", "00/00/0000", "12312024"),
            Sample("Time", "00:00", "0930"),
            Sample("Zip code", "00000-9999", "123454321"),
            Sample("Credit card", "0000 0000 0000 0000", "4111111111111111"),
            Sample("IP address", "099.099.099.099", "192168001010"),
            Sample("Social security number", "000-00-0000", "123456789"),
            Sample("Postal code (upper case)", ">L0L 0L0", "k1a0b1")
        };

        /// <summary>
        /// Applies a mask to an input: each mask element (0 9 # L A a &amp; C ?) takes the next input character,
        /// literals are kept, \ escapes the next mask character, &gt; and &lt; shift to upper or lower case and | ends the shift.
        /// Elements left without input show as '_'.
        /// </summary>
        /// <param name="mask">The mask.</param>
        /// <param name="sample">The input.</param>
        /// <returns>The masked text.</returns>
        public static string Apply(string mask, string sample)
        {
            var result = new StringBuilder();
            int next = 0;
            char shift = '|';
            for (int i = 0; i < (mask ?? "").Length; i++)
            {
                char c = mask[i];
                if (c is '<' or '>' or '|')
                {
                    shift = c;
                }
                else if (c == '\\' && i + 1 < mask.Length)
                {
                    result.Append(mask[++i]);
                }
                else if (MaskElements.Contains(c))
                {
                    char value = sample != null && next < sample.Length ? sample[next++] : '_';
                    result.Append(shift == '>' ? char.ToUpperInvariant(value) : shift == '<' ? char.ToLowerInvariant(value) : value);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        private static MaskModel Sample(string text, string mask, string sample)
        {
            return new MaskModel { Text = text, Mask = mask, Result = Apply(mask, sample) };
        }
    }
}
