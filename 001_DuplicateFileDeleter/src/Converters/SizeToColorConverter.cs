/*
 * Colors an item by its size. The Int64 value is reduced to whole gibibytes and mapped to a
 * semi-transparent brush along a color ramp, while sizes outside 0 to 30 become transparent.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace DuplicateFileDeleter.Converters {
  public class SizeToColorConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null) 
        return null;
      Int64 size = (Int64)value;
      // The cast truncates, so 3.9 GiB gives 3; 1024*1024*1024 still fits in an int.
      return new SolidColorBrush(GetColor((int)(size * 1.0 / (1024 * 1024 * 1024))));

    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    /// <summary>
    /// Each 5-step band shifts one channel. For example, 3 gives red 3*255/5 = 153 with green 155,
    /// and 21 gives green 204 with blue 255-178.5, truncated to 76.
    /// </summary>
    private Color GetColor(int value)
    {        
      if (value > 30 || value < 0) return Color.FromArgb(0, 0, 0, 0 );
      if (value <= 0) return Color.FromArgb(200, 00, 155, 00);
      if (value <= 5)             
        return Color.FromArgb(200 , (byte)(value * 255 / 5) , 155, 00);    
      if (value <= 10)             
        return Color.FromArgb(200 , 255 , (byte)(155 - (value - 5) * 155 / 5) , 00);           
      if (value <= 15)             
        return Color.FromArgb(200 , 255 , 00 , (byte)(255 / 5 * (value - 10)));          
      if (value <= 20)             
        return Color.FromArgb(200 , (byte)(255 - 5 * 255 / 5 + (value - 15) * 255 / 5) , 00 , 255);     
      if (value <= 25)             
        return Color.FromArgb(200 , 00 , (byte)(255 - (value - 20) * 255 / 5) , (byte)Math.Max(0, 255 - 3.5 * (value - 20) * 255 / 5));  
      return Color.FromArgb(200 , 00 , 0 , (byte)(255 - (value - 20) * 255 / 15)); 
    }
  }
}
