/*
 * Shows an image for a path. Setting ImagePath runs a change callback that picks an ImageSource
 * and stores it in Content. Directories get a drive image, .jpg, .gif and .svg files are loaded
 * from the file, and every other extension gets a folder image. BottomVisible and IsSelected are
 * plain dependency properties with defaults Visible and false. All four properties are registered
 * in the static constructor and wrapped by CLR properties that call GetValue and SetValue.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using TSet.Media;

using SvgImageProperty = TSet.Media.SvgImage.SvgImageProperty;

namespace DuplicateFileDeleter.Controls
{
    /// <summary>
    /// PhotoItem.xaml 的交互逻辑
    /// </summary>
    public partial class PhotoItem : UserControl
    {
        #region[依赖属性]
        public static readonly DependencyProperty ImagePathProperty;
        public static readonly DependencyProperty BottomVisibleProperty;
        public static readonly DependencyProperty ContentProperty;
        public static readonly DependencyProperty IsSelectedProperty;

        static PhotoItem()
        {
            // The Content change callback is empty, so changing Content has no side effect in this
            // class.
            ContentProperty = DependencyProperty.Register("Content", typeof(ImageSource), typeof(PhotoItem), new PropertyMetadata(null, (d, e) =>
            {
            }));

            BottomVisibleProperty = DependencyProperty.Register("BottomVisible", typeof(Visibility), typeof(PhotoItem), new PropertyMetadata(Visibility.Visible));

            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(PhotoItem), new PropertyMetadata(false));
            // The default is string.Empty, and WPF runs the callback only when the value actually
            // changes. Setting the same path twice therefore does not reload the image.
            ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(string), typeof(PhotoItem), new PropertyMetadata(string.Empty, (d, e) =>
            {
                // The property is registered with owner PhotoItem, so d is a PhotoItem or a type
                // derived from it.
                PhotoItem photoItem = d as PhotoItem;
                // Null clears Content. An empty string is not null and goes through the try block
                // like any other path.
                if (e.NewValue != null)
                {
                    string strPath = e.NewValue.ToString();

                    // Any exception from the directory check or from loading the image is caught
                    // and ignored, which leaves Content at its previous value.
                    try
                    {
                        if (TS.ManagedApi.TPathOp.IsDirectory(strPath))
                        {
                            photoItem.Content = SvgImage.GetDriveImage();
                        }
                        else
                        {

                            // The extension is lowercased, so "Photo.JPG" gives ".jpg" and takes
                            // the loading branch. A path with no extension gives an empty string
                            // and falls through to default.
                            string strExt = System.IO.Path.GetExtension(strPath).ToLower();
                            switch (strExt)
                            {
                                case ".jpg":
                                case ".gif":
                                case ".svg":
                                    // Only these three extensions are loaded from the file; ".png"
                                    // or ".jpeg", for example, reach the default branch.
                                    SvgImageProperty file = new SvgImageProperty(strPath);
                                    photoItem.Content = file.image;
                                
                                    break;

                                default:
                                    {
                                        // Unrecognised file types show the folder image, not a
                                        // preview of the file.
                                        photoItem.Content = SvgImage.GetFolderImage();
                                    }
                                    break;
                            }

                        }

                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    photoItem.Content = null;
                }
            }));

        }

        #endregion


        public PhotoItem()
        {
            // InitializeComponent loads the XAML part of the control and must run before any
            // element named in the XAML is used.
            InitializeComponent();
        }
   
        #region[属性]
        /// <summary>
        /// This property hides the inherited ContentControl.Content. Code that holds the control as
        /// a ContentControl still reaches the inherited object-typed property, not this ImageSource
        /// one.
        /// </summary>
        public ImageSource Content
        {
            get
            {

                return (ImageSource)GetValue(ContentProperty);
            }

            set
            {
                SetValue(ContentProperty, value);
            }
        }
        public Visibility BottomVisible
        {
            get
            {

                return (Visibility)GetValue(BottomVisibleProperty);
            }
            set
            {
                SetValue(BottomVisibleProperty, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }

            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }
        /// <summary>
        /// Setting ImagePath through this wrapper goes through SetValue, so the change callback
        /// above runs and updates Content.
        /// </summary>
        public string ImagePath
        {
            get
            {


                return (string)GetValue(ImagePathProperty);
            }
            set 
            {
                SetValue(ImagePathProperty, value);
             }
        }
        #endregion

        #region[事件]
        void items_Selected(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}
