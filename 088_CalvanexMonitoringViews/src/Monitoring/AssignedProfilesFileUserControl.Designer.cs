using System.Globalization;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Monitoring.ViewModels;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.Monitoring.Views.Monitoring {

    public class AssignedProfilesFileUserControl : CalvanexViewUserControl<AssignedProfilesFileViewModel> {

        protected override void Render(HtmlTextWriter writer) {
            writer.Write(@"<script type=""text/javascript"">
    $(function () {
        window.assignedProfilesFile = function () {
            $('#assigned-profiles-dialog').olimpdialog(""open"");
        };

        $('#assigned-profiles-dialog').olimpdialog({
            autoOpen: false,
            draggable: false,
            resizable: false,
            modal: true,
            width: 860,
            height: 700,
            minHeight: 350,
            position: [""center"", ""center""],
            title: '");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseGroupAndFile);
            writer.Write(@"',
            onOpen: function () { $('#file-group-tree-tab').find('button.cancel-button')[0].click(); },
            onClose: function() {
                $(""#loaded-file"").val('');
            },
            buttons: {
                '");
            writer.Write(Calvanex.I18N.PlatformShared.Save);
            writer.Write(@"': function () {
                    var request = new FormData();

                    var protocolFileElement = $('#loaded-file')[0];
                    if (protocolFileElement.files.length > 0) {
                        request.append('File', protocolFileElement.files[0]);
                    } else {
                        $.Calvanex.showError('");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.FileNotSelected);
            writer.Write(@"');
                        return;
                    }
                    var groupView = $(""#scrolling-file-groups-view"")[0];
                    var items = groupView.items;

                    var selectedGroupId;
                    if (items && items.length > 0) {
                        selectedGroupId = items[items.length - 1].id;
                    }

                    if (typeof selectedGroupId == ""undefined"") {
                        $.Calvanex.showError('");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.GroupNotSelected);
            writer.Write(@"');
                        return;
                    }

                    request.append('GroupId', selectedGroupId);

                    $.ajax({
                        url: '");
            writer.Write(Url.Action("AssignedProfilesFile", "Monitoring"));
            writer.Write(@"',
                        data: request,
                        type: 'POST',
                        contentType: false,
                        processData: false,
                        global: false,
                        success: function (response) {
                            if (response.success) {
                                $('#search-results').data('viewModel').reload();
                                $('#assigned-profiles-dialog').olimpdialog('close');

                                if (response.message)
                                    $.isFunction(showDialogInfo)
                                        && showDialogInfo(
                                            response.message,
                                            response.title
                                        );
                            } else {
                                $.Calvanex.showError(response.message);
                            }
                        }
                    }).fail(function (r) {
                        $('#assigned-profiles-dialog').olimpdialog('close');

                        $.Calvanex.showError(r.responseText);
                    });
                },
                '");
            writer.Write(Calvanex.I18N.PlatformShared.Cancel);
            writer.Write(@"': function () {
                    $(this).olimpdialog('close');
                }
            }
        });

        $('#assigned-profiles-dialog').height(""auto"");

        $('#scrolling-file-groups-btn').click(function () {
            $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', function (json) {
                var modalContentElement = $('#assigned-profiles-dialog');
                var bottomPane = modalContentElement.parent().children('.calvanex-dialog-buttonpane');
                var bottomPaneHeight = bottomPane.outerHeight();
                var oldHeight = modalContentElement.height();
                var oldPosition = modalContentElement.parent().position();
                bottomPane.hide();
                modalContentElement.height(611 + bottomPaneHeight);
                modalContentElement.data().uiOlimpdialog._position([""center"", ""center""])
                $('#file-group-tree-tab button').removeClass('d-none');

                function ShowMainTab(branches) {
                    $('#assigned-profiles-dialog div.back-container').addClass('d-none');
                    $('.tab').hide();
                    $('.main-tab').show();
                    modalContentElement.height(oldHeight);
                    modalContentElement.parent().css({ top: oldPosition.top, left: oldPosition.left });
                    modalContentElement.css('overflow', 'auto');

                    var groupView = $('#scrolling-file-groups-view')[0];
                    if (branches && branches.length > 0) {
                        var item = branches[branches.length - 1];
                        item.children = [];
                        groupView.items = branches;
                    }

                    if (branches && branches.length === 0) {
                        groupView.items = [];
                    }

                    bottomPane.show();
                }

                $('#file-group-tree-tab button.cancel-button, #assigned-profiles-dialog div.back-container, #file-group-tree-tab button.confirm-button').off('click');
                $('#file-group-tree-tab button.cancel-button, #assigned-profiles-dialog div.back-container').on('click', function () {
                    ShowMainTab();
                });

                $('#file-group-tree-tab button.confirm-button').on('click', function () {
                    var scrollGroups = $('#scrolling-file-groups')[0];
                    ShowMainTab(scrollGroups.branches);
                });

                $('#assigned-profiles-dialog div.back-container').removeClass('d-none');
                $('#assigned-profiles-dialog div.tab').hide();
                $('#file-group-tree-tab').show();
                $('#file-group-tree-tab').trigger('tabShown');

                var scrollGroups = $('#scrolling-file-groups')[0];
                var tree = $(""#scrolling-file-groups-view"")[0];
                var selected = tree.selected;

                if (selected && selected.length > 0) {
                    for (var i = 0; i < json.length; i++) {
                        for (var j = 0; j < selected.length; j++) {
                            if (selected[j].id == json[i].id) {
                                json[i].selected = true;
                                break;
                            }
                        }
                    }
                }

                scrollGroups.items = json;
            });
        });
    });
</script>

<div id=""assigned-profiles-dialog"" class=""without-padding"">
    <div class=""tabs-navigator"">
        <div class=""back-container d-none"">
            <div class=""back-div icon icon-back icon-back-align""></div>
        </div>
        <div class=""tab-container"">
            <div id=""main-tab"" class=""tab main-tab"">
                <div>
                    <table class=""form-table"" style=""width: 100%;"">
                        <tr class=""first"">
                            <th>");
            writer.Write(Html.LabelFor(m => m.GroupId, Calvanex.I18N.Calvanex.Monitoring.ChooseGroupForLoad));
            writer.Write(@"</th>
                            <td>
                                ");
            writer.Write(Html.HiddenFor(m => m.GroupId, new { id = "select-group-by-file" }));
            writer.Write(@"

                                ");

            var groupViewOptions = new ScrollingOptions {
                Id = "scrolling-file-groups-view",
                ButtonLinkId = "scrolling-file-groups-btn",
                ButtonLinkTitle = Calvanex.I18N.Domain.Group.ChooseGroupBtn,
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            };
            ScrollingHelper.VirtualScrolling(Html, groupViewOptions);

            writer.Write(@"</td>
                        </tr>
                        <tr>
                            <th class=""normal-text left-text form-table-th top-gray-line"">");
            writer.Write(Html.LabelFor(m => m.File));
            writer.Write(@"</th>
                            <td class=""form-table-td top-gray-line"">
                                ");
            writer.Write(Html.TextBoxFor(m => m.File, new { id = "loaded-file", type = "file", style = "width: 100%;", accept = ".encrypted" }));
            writer.Write(@"
                            </td>
                        </tr>
                    </table>
                </div>
            </div>
            
            <div id=""file-group-tree-tab"" class=""tab not-main-tab"" style=""display: none"">
                <div class=""tab-view"">
                    <div class=""tab-content"">
                        <h1>");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseGroup);
            writer.Write(@"</h1>
                        
                        ");

            var groupTreeOptions = new ScrollingOptions {
                Id = "scrolling-file-groups",
                Search = true,
                Checkboxes = false,
                Height = 463,
                FixedHeight = true,
                Locale = CultureInfo.CurrentUICulture.Name
            };
            ScrollingHelper.VirtualScrolling(Html, groupTreeOptions);

            writer.Write(@"</div>
                    <div class=""tab-footer"">
                        <div style=""margin-top: 10px;padding-top: 5px; border-top: 1px solid #ccc;"">
                            <button type=""button"" class=""calvanex-button confirm-button"" role=""button"" aria-disabled=""false"">
                                <span class=""calvanex-button-text"">");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.SelectBtn);
            writer.Write(@"</span>
                            </button>
                            <button type=""button"" class=""calvanex-button cancel-button"" role=""button"" aria-disabled=""false"">
                                <span class=""calvanex-button-text"">");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.Cancel);
            writer.Write(@"</span>
                            </button>
                       </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>");
        }
    }
}
