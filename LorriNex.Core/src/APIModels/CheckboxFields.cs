/*
 * Checkbox placement on a document: its page, X and Y position, width and height as longs, plus
 * whether it is checked.
 */
namespace LorriNex.Core.APIModels
{
    public class CheckboxFields
    {
        public long CheckboxHField { get; set; }

        public long CheckboxPageField { get; set; }

        public long CheckboxWField { get; set; }

        public long CheckboxXField { get; set; }

        public long CheckboxYField { get; set; }

        public bool IsCheckedField { get; set; }
    }
}
