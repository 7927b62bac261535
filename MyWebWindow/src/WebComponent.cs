namespace MyWebWindow
{
    /// <summary>
    /// A piece of page added by WebWindow.AddComponents: Bootstrap returns its HTML, which is
    /// appended to the element TargetId after the component ParentComponentId.
    /// </summary>
    public abstract class WebComponent
    {
        protected WebComponent(string id, string targetId, string parentComponentId = null)
        {
            Id = id;
            TargetId = targetId;
            ParentComponentId = parentComponentId;
        }

        public string Id { get; }
        public string ParentComponentId { get; }
        public string TargetId { get; }

        public abstract string Bootstrap(WebWindow window);
    }
}
