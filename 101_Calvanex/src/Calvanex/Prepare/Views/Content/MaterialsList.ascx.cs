/*
 * Outputs a Knockout template that lists learning materials as clickable cards. The server writes
 * one constant string, and each card's content comes from client-side bindings. The list view
 * model must expose materials, currentMaterial and selectMaterial. Each item must provide
 * MaterialType, IsAvailable, RequiredPreparation, PreparationConfirmed and Title. A card picks its
 * icon and caption from its MaterialType, highlights the current selection and can show a passed
 * badge.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;

namespace Calvanex.Prepare.Views.Content
{
	/// <summary>
	/// The generic argument only types the control, because Render never reads Model. Changing the
	/// server-side view model does not change this output.
	/// </summary>
	public class MaterialsListUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
	{ 
		/// <summary>
		/// Four ko if blocks test MaterialType against 'doc' or 'pdf', 'scorm', 'ispring' and
		/// 'training'. A value outside these matches no block, so the card shows only Title and the
		/// begin-education row. In each block the grey icon is visible while the item is not
		/// currentMaterial() and the white icon while it is; the -m icon has no binding. Every
		/// block except doc/pdf has a passed badge, shown only when RequiredPreparation() and
		/// PreparationConfirmed() are both truthy.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			// Inside foreach, $data is the current entry and $parent is the list's view model, so
			// a click hands the entry to $parent.selectMaterial. selected-material applies when
			// the entry is the same object as currentMaterial(), and inactive-material applies
			// when IsAvailable() is falsy. The click binding itself does not test availability, so
			// a card marked inactive still calls selectMaterial. Captions are looked up in the
			// browser through $.i18n.t keys, not through server resources.
			writer.Write(
				"<div id=\"materials-list\" data-bind=\"foreach: materials\">\n" +
				"    <div  class=\"theme\" data-bind=\"click: function(data, event) { $parent.selectMaterial(data); }, \r\n" +
				"        css: { 'selected-material': $data === $parent.currentMaterial(), 'inactive-material': !$data.IsAvailable() }\">\n" +
				"        <div>\n" +
				"            <div class=\"calvanex-theme-material-item\">\n" +
				"                <div class=\"header\">\n" +
				"                    <div class=\"title-item\">\n" +
				"                        <!-- ko if: $data.MaterialType() === 'doc' || $data.MaterialType() === 'pdf' -->\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/documents_type_icon_grey.svg\" data-bind=\"visible: $data != $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/documents_type_icon_white.svg\" data-bind=\"visible: $data === $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative-m\" src=\"/Content/Images/document_icon.svg\">\n" +
				"                            <div class=\"text\" data-bind=\"text: $.i18n.t('normativeDoc')\"></div>\n" +
				"                        <!-- /ko  -->\n" +
				"                        <!-- ko if: $data.MaterialType() === 'scorm' -->\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/presentation_type_icon_grey.svg\" data-bind=\"visible: $data != $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/presentation_type_icon_white.svg\" data-bind=\"visible: $data === $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative-m\" src=\"/Content/Images/education_module_icon.svg\">\n" +
				"                            <div class=\"text\" data-bind=\"text: $.i18n.t('preparationModule')\"></div>\n" +
				"                            <div class=\"material-passed\" data-bind=\"visible: $data.RequiredPreparation() && $data.PreparationConfirmed()\">\n" +
				"                                <div class=\"text\" data-bind=\"text: $.i18n.t('passedLabel')\"></div>\n" +
				"                            </div>\n" +
				"                        <!-- /ko  -->\n" +
				"                        <!-- ko if: $data.MaterialType() === 'ispring' -->\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/preparation_type_icon_grey.svg\" data-bind=\"visible: $data != $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/preparation_type_icon_white.svg\" data-bind=\"visible: $data === $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative-m\" src=\"/Content/Images/isping_icon.svg\">\n" +
				"                            <div class=\"text\" data-bind=\"text: $.i18n.t('interactiveModule')\"></div>\n" +
				"                            <div class=\"material-passed\" data-bind=\"visible: $data.RequiredPreparation() && $data.PreparationConfirmed()\">\n" +
				"                                <div class=\"text\" data-bind=\"text: $.i18n.t('passedLabel')\"></div>\n" +
				"                            </div>\n" +
				"                        <!-- /ko  -->\n" +
				"                        <!-- ko if: $data.MaterialType() === 'training' -->\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/training_type_icon_grey.svg\" data-bind=\"visible: $data != $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative\" src=\"/Content/Images/training_type_icon_white.svg\" data-bind=\"visible: $data === $parent.currentMaterial()\">\n" +
				"                            <img class=\"icon-alternative-m\" src=\"/Content/Images/education_module_icon.svg\">\n" +
				"                            <div class=\"text\" data-bind=\"text: $.i18n.t('trainingModule')\"></div>\n" +
				"                            <div class=\"material-passed\" data-bind=\"visible: $data.RequiredPreparation() && $data.PreparationConfirmed()\">\n" +
				"                                <div class=\"text\" data-bind=\"text: $.i18n.t('passedLabel')\"></div>\n" +
				"                            </div>\n" +
				"                        <!-- /ko  -->\n" +
				"                    </div>\n" +
				"                </div>\n" +
				"                <div class=\"text-item\" data-bind=\"text: Title\"></div>\n" +
				"                <div class=\"begin-education-block-m\">\n" +
				"                    <div class=\"text\" data-bind=\"text: $.i18n.t('BeginEducation')\"></div>\n" +
				"                    <img class=\"icon-alternative-m\" src=\"/Content/Images/arrow_right_active.svg\">\n" +
				"                </div>\n" +
				"            </div>\n" +
				"        </div>\n" +
				"    </div>\n" +
				"</div>");
		}
	}
}
