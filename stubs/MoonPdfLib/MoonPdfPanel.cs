// Stand-in for the outside MoonPdfLib viewer (package not served): shows one page at a time, rendered by the served Docnet.Core (pdfium).
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace MoonPdfLib
{
    public class MoonPdfPanel : UserControl
    {
        private readonly Image _page = new Image { Stretch = Stretch.Uniform };
        private IDocReader _doc;

        public MoonPdfPanel()
        {
            Content = new ScrollViewer { Content = _page, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public event EventHandler PdfLoaded;

        /// <summary>1-based number of the page shown; 0 when no file is open.</summary>
        public int CurrentPageNumber { get; private set; }

        public int TotalPages => _doc?.GetPageCount() ?? 0;

        public void OpenFile(string pdfFilename, string password = null)
        {
            Unload();
            _doc = DocLib.Instance.GetDocReader(pdfFilename, password, new PageDimensions(1080, 1920));
            GotoPage(1);
            PdfLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void GotoPage(int pageNumber)
        {
            if (_doc == null || pageNumber < 1 || pageNumber > TotalPages)
                return;
            using (IPageReader page = _doc.GetPageReader(pageNumber - 1))
            {
                int width = page.GetPageWidth(), height = page.GetPageHeight();
                byte[] bgra = page.GetImage(new NaiveTransparencyRemover(255, 255, 255));
                var bitmap = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, bgra, width * 4);
                bitmap.Freeze();
                _page.Source = bitmap;
            }
            CurrentPageNumber = pageNumber;
        }

        public void Unload()
        {
            _doc?.Dispose();
            _doc = null;
            _page.Source = null;
            CurrentPageNumber = 0;
        }
    }
}
