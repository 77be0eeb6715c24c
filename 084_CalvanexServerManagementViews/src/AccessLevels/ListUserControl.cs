/*
 * Renders the access-level management view. A hidden edit dialog holds the Edit partial and a
 * group-picker tab with a virtual-scrolling list. Below it come the MassEdit partial, a data table
 * with add, edit, delete, mass-edit and mass-delete actions, and an inline script. The table's
 * edit action opens the dialog by its element id and loads the record from GetAccessLevel, and the
 * script hooks that dialog's beforeSubmit and afterApply events to validate, serialize selections
 * and set up lookups. All output comes from RenderView, so page order is simply the order of its
 * writes.
 */
namespace Calvanex.ServerManagement.Views.AccessLevels {
    
    
    /// <summary>
    ///ListUserControl
    ///</summary>
    public class ListUserControl : global::Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.AccessLevelEditViewModel> {
        
        public ListUserControl() {
            // Sets the app-relative path of the List.ascx view this control stands for, so URLs
            // resolved relative to the control use the AccessLevels views folder.
            this.AppRelativeVirtualPath = "~/Views/AccessLevels/List.ascx";
        }
        
        /// <remarks>
        ///ApplicationInstance property helper.
        ///</remarks>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <remarks>
        ///Profile property helper.
        ///</remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws InvalidCastException if the context profile is some
                // other profile type; a null profile passes through as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers RenderView as the render method, so the markup below is written by that
            // delegate rather than by a child control tree.
            this.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.RenderView));
        }
        
        private void RenderView(global::System.Web.UI.HtmlTextWriter output, global::System.Web.UI.Control container) {
            // Kept in a local so every helper call below shares one HtmlHelper bound to this
            // view's model.
            var html = this.Html;
            
            // The hide-elements class keeps the edit dialog invisible until the edit or add action
            // opens it, and the checkbox rule undoes the form-table input width for checkboxes.
            output.Write("<style>\n    .form-table tr td input[type=checkbox] {\n        width: auto;\n    }\n    .hide-elements {\n         display: none;\n    }\n</style>\n\n<div id=\"access-level-edit-dialog\" class=\"without-padding hide-elements\">\n    <div class=\"tabs-navigator\">\n        <div class=\"back-container d-none\">\n            <div class=\"back-div icon icon-back icon-back-align\"></div>\n        </div>\n        <div class=\"tab-container\">\n            <div class=\"tab main-tab\">\n                <div>\n                    ");
            // The script at the end reads fields such as #Name, #AccessLevelId and
            // #AccessLevelGroupsString by id, so ids in the Edit partial must match those
            // selectors.
            global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(html, "~/Calvanex.ServerManagement/Views/AccessLevels/Edit.ascx");
            // The group tab starts hidden by inline style, leaving only the main tab visible when
            // the dialog opens.
            output.Write("</div>\n            </div>\n            <div id=\"group-tree-tab-acces-level\" class=\"tab not-main-tab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                    <div class=\"tab-content\">\n                        <h1>");
            output.Write(global::Calvanex.I18N.Calvanex.Group.SelectGroup);
            output.Write("</h1>\n                        ");
            
            // The script reads an element with id scrolling-groups-acces-level-view and its
            // selected list, so renaming this Id must be mirrored there. Multiple select is on
            // because the submit handler joins every selected group.
            var scrollingOptions = new global::Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = "scrolling-groups-acces-level",
                Search = true,
                Buttons = true,
                Height = 410,
                FixedHeight = true,
                UseMultipleSelect = true,
                Locale = global::System.Globalization.CultureInfo.CurrentUICulture.Name
            };
            global::Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling<global::Calvanex.ServerManagement.ViewModels.AccessLevelEditViewModel>(html, scrollingOptions);
            
            output.Write("</div>\n                    <div class=\"tab-footer\">\n                        <div class=\"tab-buttons\">\n                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            output.Write(global::Calvanex.I18N.Domain.Group.Select);
            output.Write("</span>\n                            </button>\n                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            output.Write(global::Calvanex.I18N.Domain.Group.Cancel);
            output.Write("</span>\n                            </button>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>    \n</div>\n\n");
            
            // Rendered with a new, empty view model, so the mass-edit markup starts with default
            // values on each page load.
            global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(html, "MassEdit", new global::Calvanex.ServerManagement.ViewModels.AccessLevelMassEditViewModel());
            
            var tableActions = new global::System.Collections.Generic.List<global::Calvanex.UI.Helpers.TableAction> {
                // Only the action key, label text and null extra arguments are passed here; the
                // button shows the localized mass-edit caption.
                new global::Calvanex.UI.Helpers.CustomTableAction("massEdit", null, global::Calvanex.I18N.Domain.AccessLevel.MassEditButton, null)
            };
            // Url.Action without a controller name resolves MassDelete on the controller of the
            // current route. The nothing-selected message is used when no row checkbox is ticked.
            tableActions.Add(new global::Calvanex.UI.Helpers.MassDeleteAction(this.Url.Action("MassDelete"), global::Calvanex.I18N.Domain.AccessLevel.ConfirmMassDelete, global::Calvanex.I18N.PlatformShared.Delete) {
                MessageIfNothingSelected = global::Calvanex.I18N.Domain.AccessLevel.NoAccessLevelSelected,
                SuccessMessage = global::Calvanex.I18N.Domain.AccessLevel.AccessLevelSuccessfulyDeleted
            });
            
            // The first argument must equal the dialog div id written above, or the action has no
            // element to open. Width carries a unit and Height does not; both are passed through
            // as strings.
            var editAction = new global::Calvanex.UI.Helpers.EditAction("access-level-edit-dialog", new global::Calvanex.UI.Helpers.DialogOptions {
                Title = global::Calvanex.I18N.Domain.AccessLevel.Edit,
                Width = "724px",
                Height = "700",
                AddingTitle = global::Calvanex.I18N.Calvanex.SystemUser.CreateAccessLevel
            }, null) {
                // OnOpen is JavaScript source passed as text; it forwards the open event to
                // onOpenAccessLevelEdit.
                LoadModelUrl = this.Url.Action("GetAccessLevel"),
                OnOpen = "function(ev) { onOpenAccessLevelEdit(ev); }"
            };
            
            var tableOptions = new global::Calvanex.UI.Helpers.TableOptions {
                // Model.Id becomes the id route value, so a null Model throws
                // NullReferenceException here while the page renders.
                SelectUrl = this.Url.Action("GetAccessLevels", "AccessLevels", new { id = this.Model.Id }),
                Adding = new global::Calvanex.UI.Helpers.AddingOptions {
                    // The New object is the template for a new row: Id 0, empty name and list
                    // strings, and every All flag false.
                    Text = global::Calvanex.I18N.Calvanex.ServerManagement.Add,
                    New = new {
                        Id = 0,
                        Name = string.Empty,
                        AllGroups = false,
                        AllProfiles = false,
                        AllCompanies = false,
                        AllCommissions = false,
                        AccessLevelGroupsString = string.Empty,
                        Profiles = string.Empty,
                        Companies = string.Empty,
                        Commissions = string.Empty,
                        StudyFlows = string.Empty,
                        Reports = string.Empty
                    }
                },
                Columns = new[] {
                    new global::Calvanex.UI.Helpers.ColumnOptions("Name", global::Calvanex.I18N.Domain.AccessLevel.Name, "95%", true, null)
                },
                DefaultSortColumn = "Name",
                Checkboxes = true,
                Actions = new global::Calvanex.UI.Helpers.RowAction[] {
                    editAction,
                    new global::Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete", "AccessLevels"), global::Calvanex.I18N.Calvanex.SystemUser.ConfirmDeleteAccessLevel, null, null, null)
                },
                TableActions = tableActions.ToArray()
            };
            // The table gets the element id access-level-table, with row checkboxes enabled for
            // the mass actions.
            global::Calvanex.UI.Helpers.TableHelpers.Table(html, tableOptions, new { id = "access-level-table" });
            
            // showValidateMessage marks a field invalid and appends the message, then clears it on
            // the next keyup and unbinds that handler. This way the error lasts until the user
            // edits the field.
            output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $(\"#add-access-level\").olimpbutton();\n\n        var $accessLevelEditDialog = $('#access-level-edit-dialog');\n\n        function showValidateMessage(selector, message) {\n            clearValidationError(selector);\n\n            var $el = $(selector);\n            var $message = $el.parent().find(\".calvanex-validation-error\").children();\n\n            $el.off('keyup');\n            $message.append('<span>' + message + '</span>');\n            $el.removeClass('valid').addClass('input-validation-error');\n            $message.removeClass('field-validation-valid').addClass('field-validation-error');\n\n            $el.on('keyup', function () {\n                if ($message.children().length > 0) {\n                    $message.children().remove();\n                }\n                $el.off('keyup');\n            });\n        }\n\n        function clearValidationError(selector) {\n            var $el = $(selector);\n            var $message = $el.parent().find(\".calvanex-validation-error\").children();\n\n            if ($message.children().length > 0) {\n                $message.children().remove();\n            }\n            if ($el.hasClass('input-validation-error')) {\n                $el.removeClass('input-validation-error').addClass('valid');\n            }\n        }\n\n        function validForm() {\n            var res = false;\n            $.ajax({\n                type: 'POST',\n                url: '");
            output.Write(this.Url.Action("ValidateNameIsUnique", "AccessLevels"));
            // The uniqueness check posts name and id synchronously (async false), so validForm can
            // return the result directly. An AJAX error counts as invalid, and a unique name still
            // needs the jQuery form validation to pass.
            output.Write("',\n                data: {\n                    name: $('#Name').val(),\n                    id: $('#AccessLevelId').val()\n                },\n                async: false,\n                success: function (isUnique) {\n                    if (isUnique) {\n                        clearValidationError(\"#name-validation-error\");\n                        res = $accessLevelEditDialog.find('form').valid();\n                    } else {\n                        showValidateMessage(\"#name-validation-error\", '");
            output.Write(global::Calvanex.I18N.Domain.AccessLevel.ValidationErrorAccessLevelNameIsNotUnique);
            // Returning false from beforeSubmit blocks the save. Client validation runs first, and
            // because of short-circuiting the server uniqueness call is made only if it passes.
            // Selected group ids 3 and 7 build "3,7," and the trailing comma is cut to "3,7".
            // listMaper then rewrites each "#**#"-separated item that contains "#" to its second
            // "#" segment: "5#Intro#**#7#Exam" becomes "Intro#**#Exam", and items without "#" stay
            // as they are.
            output.Write("');\n                        res = false;\n                    }\n                },\n                error: function () {\n                    res = false;\n                },\n            });\n            return res;\n        }\n\n        $accessLevelEditDialog.bind('beforeSubmit', function () {\n            var groupView = $(\"#scrolling-groups-acces-level-view\")[0];\n            var selected = groupView.selected;\n            var form = $('#access-level-edit-form');\n\n            if (!form.valid() || !validForm())\n                return false;\n\n            var groups = \"\";\n            for (var i = 0; i < selected.length; i++) {\n                groups += selected[i].id + \",\";\n            }\n\n            if (groups.length > 0)\n                groups = groups.substring(0, groups.length - 1);\n                 \n            $(\"#AccessLevelGroupsString\").val(groups);\n            listMaper(\"#studyFlows\");\n            listMaper(\"#reports\");\n\n            return true;\n        });\n\n        function listMaper(index) {\n            var $index = $(index);\n            var value = $index.val()\n                .split(\"#**#\")\n                .map(function (x) {\n                    if (x.indexOf(\"#\") > -1)\n                        return x.split(\"#\")[1];\n                    return x;\n                })\n                .join(\"#**#\");\n\n            $index.val(value);\n        }\n\n        $accessLevelEditDialog.on('afterApply', function () {\n            $.Calvanex.Tooltip.Init($(\".profile-tooltip\"), \"tooltip\");\n            $(\"#profiles\").multiselect({\n                createOnEnter: false,\n                separator: \"#\",\n                url: '");
            output.Write(this.Url.Action("LookupProfile", "AuthSettings"));
            // afterApply runs after the dialog is filled with a model, so tooltips and
            // multiselects are set up on the current fields. Profiles use "#" as separator, while
            // companies, commissions, study flows and reports use "#**#".
            output.Write("'\n            });\n            $(\"#companies\").multiselect({\n                createOnEnter: false,\n                separator: \"#**#\",\n                url: '");
            output.Write(this.Url.Action("LookupCompany", "AuthSettings"));
            output.Write("'\n            });\n            $(\"#commissions\").multiselect({\n                createOnEnter: false,\n                separator: \"#**#\",\n                url: '");
            output.Write(this.Url.Action("LookupCommission", "AuthSettings"));
            output.Write("'\n            });\n            $(\"#studyFlows\").multiselect({\n                createOnEnter: false,\n                splitItemBySeparator: true,\n                separator: \"#**#\",\n                url: '");
            output.Write(this.Url.Action("LookupStudyFlows", "AuthSettings"));
            // Study flows and reports also set splitItemBySeparator, and their values are the ones
            // listMaper rewrites before submit.
            output.Write("'\n            });\n            $(\"#reports\").multiselect({\n                createOnEnter: false,\n                splitItemBySeparator: true,\n                separator: \"#**#\",\n                url: '");
            output.Write(this.Url.Action("LookupReport", "AuthSettings"));
            // All lookup URLs point at the AuthSettings controller, not at AccessLevels.
            output.Write("'\n            });\n        });\n    });\n</script>");
        }
    }
}
