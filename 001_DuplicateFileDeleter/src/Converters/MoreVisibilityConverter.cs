/*
 * Decides the visibility of drive-related elements from a drive model or a check state, with the
 * numeric converter parameter choosing one of three rules. A null value is collapsed, a null
 * parameter passes the value through, and any other number gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;
using DuplicateFileApi.Models;
using DuplicateFileApi.Utils;

namespace DuplicateFileDeleter.Converters {
  public class MoreVisibilityConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null) return Visibility.Collapsed;
        if(parameter==null)
            return value;
        int type = int.Parse(parameter.ToString());
        switch(type)
        {
            case 0:
                {
                    // Mode 0 expects a DriveInfoModel. CD-ROM and RAM-disk drives are collapsed,
                    // and any other drive shows only while its ScanState, read as a CheckState, is
                    // Indeterminate.
                    DriveInfoModel model = value as DriveInfoModel;
                    if(model.MediaType == DriveMediaTypeEnum.CD_ROM || model.MediaType == DriveMediaTypeEnum.RAM_DISK )
                        return Visibility.Collapsed;
                    CheckState state = (CheckState)model.ScanState;
                    return state == CheckState.Indeterminate ? Visibility.Visible : Visibility.Collapsed;
                }
            case 1:
                {
                    CheckState state = (CheckState)value;
                    return state == CheckState.Indeterminate ? Visibility.Collapsed : Visibility.Visible;
                }
            case 2:
                {
                    // Mode 2 inverts the drive-type test of mode 0, so it shows exactly for CD-ROM
                    // and RAM-disk drives.
                    DriveInfoModel model = value as DriveInfoModel;
                    if (model.MediaType == DriveMediaTypeEnum.CD_ROM || model.MediaType == DriveMediaTypeEnum.RAM_DISK)
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                }

        }
        return Visibility.Visible;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    
  }
}
