namespace System.Web.UI.WebControls
{
    /// <summary>
    /// A div around its markup content.
    /// </summary>
    public class Panel : WebControl
    {
        public Panel() : base("div") { }
    }
}
