/*
 * Pads a path with five spaces on each side for display on a button, and strips that padding when
 * converting back. Null or empty input gives null either way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace WpfFileCtrl
{
  [ValueConversion(typeof(string), typeof(string))]
  public class PathOnButtonConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter,
      CultureInfo culture)
    {
      if (string.IsNullOrEmpty((string)value))
        return null;

      return string.Format("     {0}     ", value );
    }

    public object ConvertBack(object value, Type targetType, object parameter,
      CultureInfo culture)
    {
      if (string.IsNullOrEmpty((string)value))
        return null;

      string path = (string)value;
      int nLen = path.Length;

      // For "     a.txt     " (15 chars), the first Remove leaves 10 chars, and Remove(5, 5) then
      // drops the trailing padding, giving "a.txt".
      return path.Remove(0, 5).Remove(nLen-10, 5);
    }
  }
}
