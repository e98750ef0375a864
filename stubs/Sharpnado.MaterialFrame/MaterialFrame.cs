// Stand-in for Sharpnado.MaterialFrame: the MaterialFrame (a plain Frame here) and the "http://sharpnado.com" XAML namespace.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.MaterialFrame")]

namespace Sharpnado.MaterialFrame
{
    public class MaterialFrame : Frame { }
}
