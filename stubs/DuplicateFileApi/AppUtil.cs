// Stand-in for the vendor engine's DuplicateFileApi.Utils.AppUtil: loads a picture the program
// ships as a resource.
using System;
using System.Windows.Media.Imaging;

namespace DuplicateFileApi.Utils
{
    public static class AppUtil
    {
        /// <summary>
        /// path: the picture's path among the program's resources, e.g. "/Images/Icons/a.png".
        /// </summary>
        public static BitmapImage LoadImage(string path)
        {
            return new BitmapImage(new Uri("pack://application:,,," + path));
        }
    }
}
