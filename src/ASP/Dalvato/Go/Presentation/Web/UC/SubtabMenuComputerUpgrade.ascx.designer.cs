namespace Dalvato.Go.Presentation.Web.UC {
    
    
    public partial class SubtabMenuComputerUpgrade {
        
        /// <summary>
        /// sbtTab0 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab0;
        
        /// <summary>
        /// sbtTab1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab1;
        
        /// <summary>
        /// sbtTab2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab2;
        
        /// <summary>
        /// sbtTab3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Dalvato.Go.Presentation.Web.UC.SubtabItem sbtTab3;
        
        /// <summary>
        /// sbtLock control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal sbtLock;
        
        /// <summary>
        /// WkaSubtabsArea control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel WkaSubtabsArea;
    }
}
