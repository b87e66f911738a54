/*
 * Renders a modal popup that shows another URL in an iframe, using no server controls:
 * __BuildControlTree adds one LiteralControl holding a client script and the popup's HTML. The
 * script sets up networkExt.genericPopup with openPopup(url, width, height, showBottomBorder,
 * showExpandedHeight) and closePopup(). Both find the popup through fixed element ids, so only one
 * copy of the control per page is expected. Opening shows the container, sizes content_div and
 * replaces whatever is inside iframeContainer with a new iframe for the url. Closing only hides
 * the container and leaves the current iframe loaded until the next open. showExpandedHeight takes
 * effect only when detectChrome returns true: either a CriOS user agent, or window.chrome present
 * with the expected vendor string and no OPR or Edge token. In that case content_div gets height
 * 90% with the given height as min-height; otherwise it gets the fixed height.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_popupgenericframe_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.ControlBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class uc_popupgenericframe_ascx : global::Dalvato.Go.Presentation.Web.UC.PopupGenericFrame {
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Cast on every read. A profile of another type throws InvalidCastException, and a
                // null Context.Profile yields null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Auto generated field.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Typed access to the global_asax application object; the cast throws if the
                // running application is of another type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Static flag shared by every instance of this type in the application domain.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_popupgenericframe_ascx() {
            // Sets the .ascx path used for server-side URL resolution inside the control. The
            // literal HTML below contains no server-resolved URLs.
            this.AppRelativeVirtualPath = "~/UC/PopupGenericFrame.ascx";
            if ((global::ASP.uc_popupgenericframe_ascx.@__initialized == false)) {
                global::ASP.uc_popupgenericframe_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// In the script, the object returned by the module function appears before the function
        /// declarations it names; this works because JavaScript hoists function declarations.
        /// networkExt = networkExt || {} keeps a networkExt object that earlier script created.
        /// openPopup does its work inside a 10 ms setTimeout and returns false at once, so as an
        /// inline click handler it cancels the click's default action. A falsy width or height,
        /// including 0, becomes 780 or 580 px. With showBottomBorder and height 580, inner_div gets
        /// 570.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_popupgenericframe_ascx @__ctrl) {
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"



    <script language=""JavaScript"" type=""text/JavaScript"">
        //<![CDATA[

        var networkExt = networkExt || {};

        networkExt.genericPopup = (function () {  // networkExt.genericPopup BEGIN

            return { 
                openPopup: openPopup,
                closePopup: closePopup
            }

            function initialize() {
                // nop;
            }

            // if browser is chrome...
            // we can show a proportionla height popup
            function detectChrome()
            {
                var isChromium = window.chrome,
                    winNav = window.navigator,
                    vendorName = winNav.vendor,
                    isOpera = winNav.userAgent.indexOf(""OPR"") > -1,
                    isIEedge = winNav.userAgent.indexOf(""Edge"") > -1,
                    isIOSChrome = winNav.userAgent.match(""CriOS"");

                var isChromeResult = false;

                if (isIOSChrome) {
                    isChromeResult = true;
                } else if (isChromium !== null && isChromium !== undefined && vendorName === ""Google Inc."" && isOpera == false && isIEedge == false) {
                    isChromeResult = true;
                }

                return isChromeResult;
            }

            // url: url of the content of the i-frame
            // width: fixed width of popup in pixel
            // height: fixed height of popup in pixel
            // showBottomBorder (optional): a 10 pixel border on bottom is showed (i the popup content will need to scrool don't use this)
            // showExpandedHeight (optional): only in chrome we can se to expand on 90% of the height
            function openPopup(url, width, height, showBottomBorder, showExpandedHeight) {

                // settimeout wrapper for loading iframe on a non ui blocking (used expecially for firefox wait message rigth before postback)
                setTimeout(function () {

                        $('modalPopUpContainerGenericFrame').style.display = 'block';

                        if (!width) width = 780;
                        if (!height) height = 580;
                        var divToResize = $('modalPopUpContainerGenericFrame').getElement('div.content_div'); // getElement returns any single descendant (geElements returns an array with all descendants)
                        divToResize.setStyle('width', width);

                       

                        if (showExpandedHeight && detectChrome()) {
                            // this was a great way for chrome to have proportional height
                            // unfortunately firefox has a great bug on this and the layout is messed up.
                            // i leave here this code to run only on chrome in case firefofox corrects this bug.
                            divToResize.setStyle('height', '90%');
                            divToResize.setStyle('min-height', height);
                        }
                        else {
                            divToResize.setStyle('height', height);
                        }

                        if (showBottomBorder) {
                            var divForBottomBorder = $('modalPopUpContainerGenericFrame').getElement('div.inner_div');
                            divForBottomBorder.setStyle('height', height - 10);
                        }

                        document.getElementById('iframeContainer').innerHTML =
                            '<iframe id="""" width=""100%"" height=""100%"" style=""border:0px"" src=""' + url + '""></iframe>';

                }, 10); // settimeout wrapper

                return false;
            }


            function closePopup() {
                $('modalPopUpContainerGenericFrame').style.display = 'none';
            }

        })(); // networkExt.genericPopup END

        //]]>

    </script>

<div class=""modalPopup"" id=""modalPopUpContainerGenericFrame"">
    <div class=""overlay-decorator"">
        <!--&nbsp;-->
    </div>
   
     <div class=""overlay-wrap"">
            <div class=""overlay"">
                <div class=""dialog-decorator"">
                    <!--&nbsp;-->
                </div>
                <div class=""dialog-wrap"">
                        <div class=""content_div"" style=""overflow:hidden"">
                                <div class=""inner_div"" style=""overflow:hidden""> 
                                    <div id=""iframeContainer"" style=""height:100%"">
                                         <!--&nbsp;--> <!-- do not remove dummy text -->
                                    </div>
                                </div>
                        </div>
                </div>
            </div>
        </div>
</div>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the single literal child is added. The popup markup
            // exists in the output only once __BuildControlTree has run.
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
