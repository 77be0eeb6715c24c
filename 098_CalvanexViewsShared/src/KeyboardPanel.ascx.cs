/*
 * Renders a slide-out search panel: two stylesheets, inline CSS, a script, and the panel markup,
 * with the KeyboardTemplate partial nested in the keyboard area. Building the tree only sets
 * __RenderTree as the render delegate, so all output is written at render time. The script defines
 * a global `KeyboardPanel` object whose `onFilter` hook a host page can set. Searching or clearing
 * the input calls that hook with the input text and closes the panel.
 */
namespace Calvanex.Views.Shared
{
    #pragma warning disable 1591

    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 1 "KeyboardPanel.ascx"
    using Calvanex
    
    #line default
    #line hidden
    ;

    public class KeyboardPanelUserControl : System.Web.Mvc.ViewUserControl
    {
        private static bool @__initialized;
        
        /// <summary>
        /// Never assigned in the code shown, so null is passed as the string resource pointer.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for the obsolete AutoHandlers property, shared by every instance.
        /// </summary>
        private static int @__autoHandlers;
        
        public KeyboardPanelUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/KeyboardPanel.ascx";
            // The guarded block only sets the flag; no per-type state is prepared here.
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The cast fails with InvalidCastException if the profile object isn't a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The method writes its output in three steps: the markup before the partial, the partial
        /// itself, then the closing tags around it.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            #line 1 "KeyboardPanel.ascx"
            // Below 992px wide the panel is hidden; from 992px up the footer buttons get a bottom
            // margin, and at exactly 992px both rules match. Clicking the panel button focuses
            // `#search` only when the panel is opening, then toggles `panel-open`. `#clearSearch`
            // empties the input and clicks `#searchButton`, so `filterList("")` runs. That calls
            // `onFilter("")` if it is a function and closes the panel either way.
            __output.Write("<link rel=\"stylesheet\" href=\"/Content/briefing-cabinet.css\" type=\"text/css\"/>\n" +
                    "<link rel=\"stylesheet\" href=\"/Content/briefing-cabinet.overrides.css\" type=\"text/css\"/>\n" +
                    "\n" +
                    "<style type=\"text/css\">\n" +
                    "    @media (max-width: 992px) {\n" +
                    "        .panel { display: none }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media (min-width: 992px) {\n" +
                    "        .footer-buttons { margin-bottom: 60px; }\n" +
                    "    }\n" +
                    "\n" +
                    "    .panel .panel-button-bg { z-index: 1000; }\n" +
                    "</style>\n" +
                    "\n" +
                    "<script type=\"text/javascript\">\n" +
                    "    KeyboardPanel = {\n" +
                    "        onFilter: null\n" +
                    "    };\n" +
                    "\n" +
                    "    function filterList(val) {\n" +
                    "        KeyboardPanel.onFilter && $.isFunction(KeyboardPanel.onFilter) && KeyboardPanel.onFilter(val);\n" +
                    "        $(\".panel\").removeClass(\"panel-open\");\n" +
                    "    }\n" +
                    "\n" +
                    "    $(function() {\n" +
                    "        $(\"#keyboard\").olimpkeyboard();\n" +
                    "        $(\".panel-button-wrapper\").click(function() {\n" +
                    "            if (!$(\".panel\").hasClass(\"panel-open\")) {\n" +
                    "                $(\"#search\").focus();\n" +
                    "            }\n" +
                    "            $(\".panel\").toggleClass(\"panel-open\");\n" +
                    "            return false;\n" +
                    "        });\n" +
                    "        $(\"#searchButton\").click(function() {\n" +
                    "            var val = $(\"#search\").val();\n" +
                    "            filterList(val);\n" +
                    "        });\n" +
                    "\n" +
                    "        $(\"#clearSearch\").click(function() {\n" +
                    "            $(\"#search\").val(\"\").focus();\n" +
                    "            $(\"#searchButton\").click();\n" +
                    "        });\n" +
                    "    });\n" +
                    "</script>\n" +
                    "\n" +
                    "<div class=\"panel\">\n" +
                    "    <div class=\"panel-button-bg\">\n" +
                    "        <div class=\"panel-button-wrapper\">\n" +
                    "            <div class=\"panel-button\"></div>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    "    <div class=\"panel-content\">\n" +
                    "        <div id=\"searchPanel\" class=\"center-block\">\n" +
                    "            <div id=\"searchContainer\">\n" +
                    "                <input id=\"search\" type=\"text\"/>\n" +
                    "            </div>\n" +
                    "            <button class=\"keyboard-button\" id=\"searchButton\">\n" +
                    "                <img src=\"/Content/Images/briefing-kb-search.png\"/>\n" +
                    "            </button>\n" +
                    "            <button class=\"keyboard-button\" id=\"clearSearch\">\n" +
                    "                <img src=\"/Content/Images/briefing-kb-clearall.png\"/>\n" +
                    "            </button>\n" +
                    "            <div style=\"clear: both;\"></div>\n" +
                    "        </div>\n" +
                    "        <div id=\"keyboard\" class=\"center-block\">\n" +
                    "            <div style=\"white-space: nowrap; text-align: left; display: inline-block; width: 100%\">\n" +
                    "                ");

            
            #line 59 "KeyboardPanel.ascx"
           // Writes the partial in the middle of the markup; the next write closes the
           // inline-block div, `#keyboard` and the panel around it.
           Html.RenderPartial("KeyboardTemplate"); 
            
            #line default
            #line hidden
            __output.Write("</div>\n        </div>\n    </div>\n</div>");

        }
        
        private void @__BuildControlTree(KeyboardPanelUserControl @__ctrl)
        {
            // The control gets no child controls; rendering is done entirely by __RenderTree.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize()
        {
            // The base setup runs before the render delegate is installed.
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
