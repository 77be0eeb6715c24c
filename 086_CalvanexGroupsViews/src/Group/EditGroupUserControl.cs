/*
 * Renders the edit form for a group as an MVC view user control typed to GroupEditViewModel.
 * FrameworkInitialize registers __RenderTree as the render delegate, and at render time that
 * method writes a form of labelled, validated inputs wired to a Knockout view model through
 * data-bind attributes. After the form it writes a script that defines onOpen for the edit dialog.
 * Element ids are shared between markup and script: id, ParentGroupId and the
 * scrolling-group-parent view and button ids are read or filled in by onOpen and by the scrolling
 * helpers, so renaming one side means renaming the other.
 */
#pragma warning disable 1591

namespace Calvanex.Groups.Views.Group
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.Groups.ViewModels;
    using Calvanex.UI.LearningCenter.Helpers;
    using JALNOTIX.Core;
    
    
    #line 5 "..\..\Views\Group\EditGroup.ascx"
    using Calvanex.Domain.LearningCenter.Entities;
    
    #line default
    #line hidden
    using Calvanex.I18N;
    
    
    #line 7 "..\..\Views\Group\EditGroup.ascx"
    using Calvanex.UI.LearningCenter.Helpers;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Typed to GroupEditViewModel, so the lambda helpers below resolve names, labels and
    /// validation metadata against that model, for example m =&gt; m.Group.Name posts as
    /// Group.Name.
    /// </summary>
    public class EditGroupUserControl : CalvanexViewUserControl<GroupEditViewModel>
    {
        
        /// <summary>
        /// Static, so the flag is flipped by the first instance constructed in the application
        /// domain and stays true for every later instance.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize; nothing in this class assigns
        /// it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through any one instance is seen
        /// by all instances.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Does only per-instance path setup; the control tree is built later, in
        /// FrameworkInitialize.
        /// </summary>
        public EditGroupUserControl()
        {
            // Ties the control to its view path so that relative paths and the runtime's lookup of
            // this control resolve against the Views/Group folder.
            this.AppRelativeVirtualPath = "~/Views/Group/EditGroup.ascx";
            // One-time guard: the body runs once per application domain and currently only records
            // that it ran.
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }

        /// <summary>
        /// Overrides the base property but stores into the shared static field rather than per
        /// instance; marked obsolete, so any caller gets a compiler warning.
        /// </summary>
        [System.Obsolete()]
        protected override int @AutoHandlers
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
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request, taken from Context on each
        /// read.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Hides the base Profile and returns the request's profile cast to DefaultProfile; a
        /// profile of any other type makes the cast throw InvalidCastException, while a null
        /// profile passes through as null.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the whole control: the form inside the using block, then the dialog script after
        /// it. parameterContainer is not used; output goes either to the writer or through the Html
        /// helpers.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            
            #line 11 "..\..\Views\Group\EditGroup.ascx"
            // Must run before the helpers below so that TextBoxFor, CheckBoxFor and the others
            // emit the data-val client-validation attributes that the ValidationMessageFor
            // placeholders depend on.
            this.Html.EnableClientValidation();
            
            #line default
            #line hidden
            // The using block closes the form when it is disposed, so every field up to the
            // table's end lands inside the form posting to Group.Put, and the script after the
            // block sits outside it. autocomplete="off" stops the browser from prefilling fields.
            using (Html.BeginForm("Put", "Group", FormMethod.Post, new {autocomplete="off"})) {
                @__output.Write("\n\n");
                
                // Knockout containerless if: the hidden id input exists in the page only while the
                // bound model has a truthy Id, that is when an existing group is edited; for a new
                // group $('#id').val() in onOpen finds nothing.
                @__output.Write("<!-- ko if: Id -->");
                
                #line 16 "..\..\Views\Group\EditGroup.ascx"
               // Passing null as the value leaves the server-side value to model state or view
               // data, if either holds one; the data-bind then keeps it in sync with the Knockout
               // Id.
               @__output.Write(Html.Hidden("id", null, new { data_bind = "value: Id" }));
                
                #line default
                #line hidden
                @__output.Write("\n");
                
                @__output.Write("<!-- /ko -->\n\n");
                
                #line 19 "..\..\Views\Group\EditGroup.ascx"
                




                // The first and last rows carry the classes first and last, which the form-table
                // styling can key on; a row inserted at either end has to move the class.
                @__output.Write("<table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");
                
                #line 28 "..\..\Views\Group\EditGroup.ascx"
           // LabelFor takes its caption from the model metadata for Group.Name and points the
           // label at the input TextBoxFor renders next.
           @__output.Write(Html.LabelFor(m=>m.Group.Name)); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 30 "..\..\Views\Group\EditGroup.ascx"
                                           // Empty until validation fails, then shows the message
                                           // for Group.Name; the same placeholder pattern is
                                           // repeated for each validated field below.
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.Name)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 31 "..\..\Views\Group\EditGroup.ascx"
       // Anonymous-object attributes are converted to HTML, with underscores becoming hyphens, so
       // data_bind comes out as data-bind.
       @__output.Write(Html.TextBoxFor(m=>m.Group.Name, new { style = "width: 100%;", data_bind = "value: Name" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 35 "..\..\Views\Group\EditGroup.ascx"
           @__output.Write(Html.LabelFor(m=>m.Group.Description)); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 37 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.Description)); 
                
                #line default
                #line hidden
                // The textarea is written by hand rather than through a helper, so its name must
                // stay Group.Description for model binding, and its data-val attributes are
                // spelled out here instead of being taken from metadata.
                @__output.Write("</div>\n                <textarea style=\"width: 100%;\" name=\"Group.Description\" data-bind=\"value: Description\"\r\n                    data-val=\"true\" data-val-required=\"");
                
                #line 39 "..\..\Views\Group\EditGroup.ascx"
                                                 // Builds the required-field message by formatting
                                                 // PlatformShared.RequiredInvalid with the localized
                                                 // Description field name. HTML-encoding is needed
                                                 // because the text goes inside a double-quoted
                                                 // attribute, where a quote or ampersand in a
                                                 // translation would otherwise break the markup.
                                                 @__output.Write(HttpUtility.HtmlEncode(string.Format(PlatformShared.RequiredInvalid, Calvanex.I18N.Domain.Group.Description))); 
                
                #line default
                #line hidden
                @__output.Write("\">\n                </textarea>\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 43 "..\..\Views\Group\EditGroup.ascx"
           @__output.Write(Html.LabelFor(m => m.ExamSettingsId)); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 45 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m => m.ExamSettingsId)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 46 "..\..\Views\Group\EditGroup.ascx"
       // Options come from Model.AllExamSettings; the selected option follows ExamSettingsId in
       // model state or the model, and Knockout then drives it through value: ExamSettingsId.
       @__output.Write(Html.DropDownListFor(m => m.ExamSettingsId, Model.AllExamSettings, new { data_bind = "value: ExamSettingsId" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n\n    <!-- Настройки -->\n    <tr>\n        <th>");
                
                #line 51 "..\..\Views\Group\EditGroup.ascx"
       // The settings rows print the localized text directly instead of using LabelFor, so these
       // headings are not linked to their inputs by a for attribute.
       @__output.Write(Calvanex.I18N.Domain.Group.AllowExamPreparation); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                
                #line 53 "..\..\Views\Group\EditGroup.ascx"
       // CheckBoxFor writes the checkbox plus a hidden false input under the same name, so an
       // unchecked box still posts a value; Knockout binds with checked rather than value.
       @__output.Write(Html.CheckBoxFor(m=>m.Group.AllowExamPreparation, new { data_bind = "checked: AllowExamPreparation" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 56 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.AllowExam); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                
                #line 58 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.CheckBoxFor(m=>m.Group.AllowExam, new { data_bind = "checked: AllowExam" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 61 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.IsEmployeeVerificationRequired); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                
                #line 63 "..\..\Views\Group\EditGroup.ascx"
       // Uses a dictionary instead of an anonymous object because an attribute has to be added
       // conditionally, so the key is spelled data-bind with its hyphen; no underscore conversion
       // applies to dictionary keys.
       var verificationAttributes = new Dictionary<string, object> { { "data-bind", "checked: IsEmployeeVerificationRequired" } };
       // When the model says verified-employee settings may not be edited, the checkbox is
       // rendered disabled, showing the current value without letting the user change it.
       if (!Model.CanEditVerifiedEmployees)
           verificationAttributes.Add("disabled", "disabled");
       // The CheckBoxFor overload taking IDictionary<string, object> consumes the attributes built
       // above.
       @__output.Write(Html.CheckBoxFor(m => m.Group.IsEmployeeVerificationRequired, verificationAttributes)); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 67 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.ResponsibleEmail); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 69 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.ResponsibleEmail)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 70 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.TextBoxFor(m=>m.Group.ResponsibleEmail, new { style = "width: 100%;", data_bind = "value: ResponsibleEmail" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 74 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.SortingOrder); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 76 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.SortingOrder)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 77 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.TextBoxFor(m=>m.Group.SortingOrder, new { style = "width: 100%;", data_bind = "value: SortingOrder" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <!-- /Настройки -->\n\n    <tr>\n        <th>");
                
                #line 81 "..\..\Views\Group\EditGroup.ascx"
           @__output.Write(Html.LabelFor(m=>m.ProfilesList)); 
                
                #line default
                #line hidden
                @__output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                
                #line 81 "..\..\Views\Group\EditGroup.ascx"
                                                                                   @__output.Write(Calvanex.I18N.Domain.Profile.Tooltip); 
                
                #line default
                #line hidden
                @__output.Write("\">(?)</a></th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 83 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.ProfilesList)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 84 "..\..\Views\Group\EditGroup.ascx"
       // Overrides the generated id with profiles, the id that any script targeting this field has
       // to use.
       @__output.Write(Html.TextBoxFor(m=>m.ProfilesList, new { id="profiles", data_bind = "value: ProfilesList"})); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 87 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.DurationOfExam); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                
                #line 89 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.DurationOfExam)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 90 "..\..\Views\Group\EditGroup.ascx"
       // The exam duration is a plain text box; how the typed text is checked is left to the
       // validation metadata of Group.DurationOfExam.
       @__output.Write(Html.TextBoxFor(m=>m.Group.DurationOfExam, new { style = "width: 100%;", data_bind = "value: DurationOfExam" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n\t<tr>\n\t\t<th>");
                
                #line 93 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.ParentGroup); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n\t\t<td>\n\t\t\t");
                
                #line 95 "..\..\Views\Group\EditGroup.ascx"
       // The id is forced to ParentGroupId because onOpen sets $('#ParentGroupId').val(...) to
       // preselect a parent when creating a group without one is restricted.
       @__output.Write(Html.HiddenFor(m => m.ParentGroupId, new { id = "ParentGroupId", data_bind = "value: ParentGroupId" })); 
                
                #line default
                #line hidden
                @__output.Write("\n            \n            ");
                
                #line 97 "..\..\Views\Group\EditGroup.ascx"
       // Sets up the parent-group picker; its result is not written to the output here. Id and
       // ButtonLinkId must match the ids used by the script below: scrolling-group-parent-view,
       // whose items onOpen fills, and scrolling-group-parent-btn, which ScrollingTab binds to.
       // Locale takes the current UI culture name, such as en-US.
       Html.VirtualScrolling(new ScrollingOptions {
                                Id = "scrolling-group-parent-view",
                                ButtonLinkId = "scrolling-group-parent-btn",
                                ButtonLinkTitle = Calvanex.I18N.Domain.Group.ChooseGroupBtn,
                                Width = 600, Height = 515,
                                ViewOnly = true,
                                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                            }); 
                
                #line default
                #line hidden
                @__output.Write("</td>\n\t</tr>\n    <tr>\n        <th>");
                
                #line 104 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.ExamPeriod); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"date-span\">\n            <div class=\"calvanex-validation-error\">");
                
                #line 106 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.ExamBeginDate)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            <div class=\"calvanex-validation-error\">");
                
                #line 107 "..\..\Views\Group\EditGroup.ascx"
                                           @__output.Write(Html.ValidationMessageFor(m=>m.Group.ExamEndDate)); 
                
                #line default
                #line hidden
                @__output.Write("</div>\n            ");
                
                #line 108 "..\..\Views\Group\EditGroup.ascx"
           @__output.Write(Html.LabelFor(m=>m.Group.ExamBeginDate)); 
                
                #line default
                #line hidden
                @__output.Write("\n            ");
                
                #line 109 "..\..\Views\Group\EditGroup.ascx"
       // @class escapes the C# keyword so the attribute comes out as class="period-picker", the
       // class shared by the begin and end date inputs.
       @__output.Write(Html.TextBoxFor(m=>m.Group.ExamBeginDate, new { @class="period-picker", data_bind = "value: ExamBeginDate" })); 
                
                #line default
                #line hidden
                @__output.Write("\n            ");
                
                #line 110 "..\..\Views\Group\EditGroup.ascx"
           @__output.Write(Html.LabelFor(m=>m.Group.ExamEndDate)); 
                
                #line default
                #line hidden
                @__output.Write("\n            ");
                
                #line 111 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.TextBoxFor(m=>m.Group.ExamEndDate, new { @class="period-picker", data_bind = "value: ExamEndDate"})); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                
                #line 114 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.RequireConfirmationPersonalData); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                
                #line 116 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.CheckBoxFor(m => m.Group.RequireConfirmationPersonalData, new { data_bind = "checked: RequireConfirmationPersonalData" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n    <tr class=\"last\">\n        <th>");
                
                #line 119 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Calvanex.I18N.Domain.Group.RequireConsentProcessingPersonalData); 
                
                #line default
                #line hidden
                @__output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                
                #line 121 "..\..\Views\Group\EditGroup.ascx"
       @__output.Write(Html.CheckBoxFor(m => m.Group.RequireConsentProcessingPersonalData, new { data_bind = "checked: RequireConsentProcessingPersonalData" })); 
                
                #line default
                #line hidden
                @__output.Write("\n        </td>\n    </tr>\n</table>\n");
                
                #line 124 "..\..\Views\Group\EditGroup.ascx"
}
                
                #line default
                #line hidden
                // onOpen hides or shows dialog buttons at positions 4, 5 and 6 depending on the
                // dialog's isNew data. It then chains two posts: the second runs only inside the
                // first's callback, so groupCreationRestricted is already set when the parent list
                // arrives. With the restriction on and a list like [{id: 12}, ...], ParentGroupId
                // becomes 12. The button toggling runs right away, before either post has
                // answered.
                @__output.Write("<script type=\"text/javascript\">\n    function onOpen(ev) {\n        var loadFromLdapButtonIndex = 4;\n        var updateFromLdapButtonIndex = 5;\n        var uploadFileButtonIndex = 6;\n        var loadLdapButton = $(ev.uiDialog.find('button')[loadFromLdapButtonIndex]);\n        var updateLdapButton = $(ev.uiDialog.find('button')[updateFromLdapButtonIndex]);\n        var uploadFileButton = $(ev.uiDialog.find('button')[uploadFileButtonIndex]);\n\n        var isNew = $('#edit-dialog').data('isNew');\n\n        var fm_params = {\n            id: $('#id').val()\n        };\n        var groupCreationRestricted = false;\n\n        $.post('/Admin/GroupsTreeData/CheckIfDisabledCreateGroupWithoutParent', function (isRestricted) {\n            groupCreationRestricted = isRestricted == \"True\" ? true : false;\n\n            $.post('/Admin/GroupsTreeData/GetScrollGroupParent', fm_params, function (json) {\n                var parentView = $('#scrolling-group-parent-view')[0];\n                parentView.items = json;\n                if (groupCreationRestricted && json && json.length > 0)\n                    $('#ParentGroupId').val(json[0].id);\n            });\n        });\n\n        if (isNew) {\n            loadLdapButton.addClass('hidden');\n            updateLdapButton.addClass('hidden');\n            uploadFileButton.addClass('hidden');\n        } else {\n            loadLdapButton.removeClass('hidden');\n            updateLdapButton.removeClass('hidden');\n            uploadFileButton.removeClass('hidden');\n        }\n\n        ");
                
                #line 160 "..\..\Views\Group\EditGroup.ascx"
       // Sits between the script's opening and closing text, so whatever it emits lands inside
       // onOpen's body, where groupCreationRestricted, named by CreationRestrictedVariable, is in
       // scope. PostParams posts the id of the last item in the parent view, or 0 when the list is
       // empty or missing. With items [{id: 3}, {id: 7}] it sends id 7.
       Html.ScrollingTab(new ScrollingTabOptions {
                        ButtonLinkId = "scrolling-group-parent-btn",
                        PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                        PostParams = @"
        var parentView = $('#scrolling-group-parent-view')[0];
        var items = parentView.items;
        var parentId = 0;
        if (items && items.length > 0) {
            parentId = items[items.length - 1].id;
        }
        var params = {
            id: parentId
        };
        ",
                        DialogId = "edit-dialog",
                        TabId = "group-tree-tab",
                        ScrollingId = "scrolling-group-parent",
                        ScrollingViewId = "scrolling-group-parent-view",
                        CreationRestricted = true,
                        CreationRestrictedVariable = "groupCreationRestricted",
                        CreationRestrictedErrorMessage = Calvanex.I18N.Calvanex.Group.ParentGroupNotSelected
                    }); 
                
                #line default
                #line hidden
                // Closes onOpen and the script block opened before the ScrollingTab call; text
                // emitted between the two writes ends up inside the function.
                @__output.Write("\n    }\n</script>");
                
                #line 186 "..\..\Views\Group\EditGroup.ascx"
        }

        /// <summary>
        /// Builds no child controls; rendering is delegated wholly to __RenderTree.
        /// </summary>
        private void @__BuildControlTree(EditGroupUserControl @__ctrl)
        {
            // From here on, rendering calls __RenderTree with the output writer instead of
            // rendering a child control collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Runs before the page lifecycle uses the control, so the render delegate is set before
        /// any rendering happens.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Base initialization goes first, then the string resource pointer is registered, and
            // only then is the tree built.
            base.SetStringResourcePointer(@__stringResource, 0);
            // Passing this registers the delegate on this very instance.
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
