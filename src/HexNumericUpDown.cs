namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Up-down control that shows and reads its value in hex: a 32-bit value as 8 digits (object
    /// ID) or a 16-bit value as 4 digits (object type, member ID), as ObjectTypeEntry.ObjectInfoString
    /// does. The base control reads hex text as a signed Int32, so values from 80000000 to
    /// FFFFFFFF are parsed here.
    /// </summary>
    public class HexNumericUpDown : NumericUpDown
    {
        private bool m_bUse32BitValue = false;

        /// <summary>
        /// The text follows the new width at the next change of Value.
        /// </summary>
        public bool Use32BitValue
        {
            get { return m_bUse32BitValue; }
            set { m_bUse32BitValue = value; }
        }

        protected override void UpdateEditText()
        {
            if (UserEdit)
                ParseHexText();

            // ChangingText marks the next text change as not the user's, so it is set only when
            // the text really changes.
            string text = m_bUse32BitValue ? ((uint)Value).ToString("X8") : ((ushort)Value).ToString("X4");
            if (Text != text)
            {
                ChangingText = true;
                Text = text;
            }
        }

        protected override void ValidateEditText()
        {
            ParseHexText();
            UpdateEditText();
        }

        /// <summary>
        /// Text that is not hex keeps the old value; a value out of range is clamped.
        /// </summary>
        private void ParseHexText()
        {
            try
            {
                decimal value = Convert.ToUInt64(Text, 16);
                Value = Math.Max(Minimum, Math.Min(Maximum, value));
            }
            catch (Exception)
            {
            }
            finally
            {
                UserEdit = false;
            }
        }
    }
}
