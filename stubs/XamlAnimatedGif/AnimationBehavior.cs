// Stand-in for the outside XamlAnimatedGif package (not served): shows a GIF's first frame, or clears it.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static void SetSourceUri(Image image, Uri uri)
        {
            image.Source = uri == null ? null : new BitmapImage(uri);
        }
    }
}
