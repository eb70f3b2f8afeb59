using System;
using System.Globalization;
using System.Media;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVVOZO.Commander
{
  internal class NumFormat
  {
    #region [ Properties ]

    internal static IFormatProvider NumFmtProvider
    {
      get { return CultureInfo.InvariantCulture.NumberFormat; }
    }

    #endregion [ Properties ]

    #region [ Methods ]

    /// <summary>
    /// Formats the given value to the given precision (adds missing zeros if needed)
    /// </summary>
    /// <param name="value">the double value to be formatted</param>
    /// <param name="precision">precision (digits after dot), e.g. value 1.876 => precision 2 => "1.88"</param>
    /// <returns>formatted value with given precision</returns>
    internal static string FormatDouble(double value, int precision)
    {
      if (precision > 0)
      {
        // For precision 2 this builds "{0:0.00}", so 1.876 gives "1.88" and 1 gives "1.00"; each
        // '0' placeholder forces a digit, trailing zeros included.
        string fmtStr = "{0:0." + new string('0', precision) + "}";
        return String.Format(NumFmtProvider, fmtStr, value);
      }
      else
        return String.Format(NumFmtProvider, "{0:0}", value);
    }

    /// <summary>
    /// Converts the given string to double (provider InvariantCulture decimal: dot) formats it to the given precision with decimal dot.
    /// </summary>
    /// <param name="value">the string to be formatted</param>
    /// <param name="precision">precision (digits after dot), e.g. value 1.876 => precision 2 => "1.88"</param>
    /// <returns>formatted value with given precision</returns>
    internal static string FormatDoubleText(string value, int precision)
    {
      // convert comma in dot only to be possible using numbers from external source
      return FormatDouble(ParseDouble(value.Replace(',', '.')), precision);
    }

    /// <summary>
    /// Never throws: text that cannot be parsed returns 0, so callers cannot tell "0" from invalid
    /// input. With the invariant culture the dot is the decimal separator and a comma is read as a
    /// thousands separator, so "1,5" parses as 15.
    /// </summary>
    internal static double ParseDouble(string fmtValue)
    {
      double dValue;
      // use number style Any to allow e.g. thousands separator and decimal separator
      if (!Double.TryParse(fmtValue, NumberStyles.Any, NumFmtProvider, out dValue))
        dValue = 0;
      return dValue;
    }

    internal static bool OnDecimalPreview(TextBox txtBox, TextCompositionEventArgs ev)
    {
      string text = txtBox.Text;
      if (txtBox.SelectionLength > 0)
        text = text.Remove(txtBox.SelectionStart, txtBox.SelectionLength);
      // Builds the text as it would look after this keystroke, with any selection replaced, so the
      // check sees the whole result; a comma counts as a dot.
      text = text.Insert(txtBox.SelectionStart, ev.Text).Replace(',', '.');
      //allow current text or start edit with a minus
      if ((text == "-") || Double.TryParse(text, NumberStyles.Number, NumFmtProvider, out _))
        return true;
      // Marking the event handled stops the typed text from reaching the box.
      ev.Handled = true;
      SystemSounds.Beep.Play();
      return false;
    }

    #endregion [ Methods ]
  }
}
