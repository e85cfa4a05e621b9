/*
 * Holds two flags, IsInsertTemplate defaulting to true and IsReady defaulting to false, with no
 * further behaviour.
 */
namespace CommonLibrary
{
    public class RichTextEditorInitializedParam
    {
        public RichTextEditorInitializedParam()
        {
            this.IsInsertTemplate = true;
            this.IsReady = false;
        }
        public bool IsInsertTemplate { get; set; }
        public bool IsReady { get; set; }
    }
}
