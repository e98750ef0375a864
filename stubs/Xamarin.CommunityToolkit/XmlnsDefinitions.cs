// Stand-in for Xamarin.CommunityToolkit: only the "http://xamarin.com/schemas/2020/toolkit" XAML namespace, which a page declares but whose types no page uses.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit")]
