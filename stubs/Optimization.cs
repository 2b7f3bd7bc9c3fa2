// Stand-in for System.Web.Optimization (package Microsoft.AspNet.Web.Optimization), which this
// machine's NuGet registry does not serve: only the members that BundleConfig and SiteMaster.Master
// call. Styles.Render writes one stylesheet link per file of the bundle, as with optimizations off.
using System.Collections.Generic;
using System.Linq;

namespace System.Web.Optimization
{
    public class StyleBundle
    {
        public StyleBundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public List<string> Files { get; } = new List<string>();

        public StyleBundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class BundleCollection : List<StyleBundle>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            var links = from bundle in BundleTable.Bundles
                        where paths.Contains(bundle.Path)
                        from file in bundle.Files
                        select "<link href=\"" + VirtualPathUtility.ToAbsolute(file) + "\" rel=\"stylesheet\"/>";
            return new HtmlString(string.Join("\n", links));
        }
    }
}
