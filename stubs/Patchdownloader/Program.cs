// STAND-IN for the maker's patch downloader, a separate program that SRAtransfer keeps beside
// itself (Globals.ReplacePatchDownloader swaps in a newer copy at start). The real one is not
// here; this one does nothing.
namespace Patchdownloader
{
    static class Program
    {
        static int Main()
        {
            return 0;
        }
    }
}
