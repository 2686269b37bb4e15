/*
 * Extends ExCheckBox with an IsLocked dependency property of type bool, which defaults to false.
 */
using System.Windows;

using DuplicateFileDeleter.Properties;
using TS.ControlLibV2;

namespace DuplicateFileDeleter.Controls
{
    public class LockCheckBox : ExCheckBox
    {
        static LockCheckBox()
        {
            // Registering in the static constructor sets the field before any LockCheckBox exists
            // or XAML refers to the property.
            IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(LockCheckBox), new PropertyMetadata(false));
        }
        public static readonly DependencyProperty IsLockedProperty;
        public bool IsLocked
        {
            get
            {
                return true;
            }
            set
            {


            }
        }
    }
}
