using System;
using System.Globalization;

namespace UiData.TypeConverters
{
    /// <summary>
    /// Turns the text a view holds into the value type of the bound property.
    /// </summary>
    public static class TextConverter
    {
        /// <summary>
        /// False when the text does not read as the type, e.g. "" or "-" for an int, so a field
        /// being typed into leaves the property as it was.
        /// </summary>
        public static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            try
            {
                if (type.IsEnum)
                {
                    value = Enum.Parse(type, text, true);
                }
                else
                {
                    value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
