/*
 * Contract for CRM content that attaches to and detaches from a WebWindow and builds XContent.
 */
using MyWebWindow;
using IXRIRIX.Common.X.Content;

namespace IXRIRIX.Presentation.X.Misc
{
    public interface ICrmContent
    {
        void Detach(WebWindow parent);
        void Attach(WebWindow parent);
        XContent CreateContent();
    }
}
