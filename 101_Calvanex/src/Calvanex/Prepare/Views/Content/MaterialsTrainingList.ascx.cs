/*
 * Outputs the Knockout template for a training materials list as one constant string, and the
 * browser fills each card from bindings. The list view model must supply materials,
 * currentMaterial and selectMaterial. The markup matches the general materials list, including the
 * materials-list id and the per-type icons. The one difference is that cards get no
 * inactive-material class, so IsAvailable has no visual effect here. Each card chooses its icon
 * and caption from MaterialType and may show a passed badge.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;

namespace Calvanex.Prepare.Views.Content
{
	/// <summary>
	/// Render never reads the server-side ContentShowDocsViewModel, so the generic argument only
	/// types the control.
	/// </summary>
	public class MaterialsTrainingListUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
	{ 
		/// <summary>
		/// Four ko if blocks switch on MaterialType: 'doc' or 'pdf', 'scorm', 'ispring' and
		/// 'training'. Any other value matches none of them, which leaves only the Title text and
		/// the begin-education row. In each block the grey icon binds visible to the entry not
		/// being currentMaterial() and the white icon to it being so; the -m icon is always
		/// present. Every block but doc/pdf carries a passed badge, visible only when
		/// RequiredPreparation() and PreparationConfirmed() are both truthy.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			// Within foreach, $data is the entry and $parent the list model. Clicking any card
			// passes the entry to $parent.selectMaterial with no availability check, and
			// IsAvailable is not referenced anywhere in this template. selected-material is set
			// when the entry is identical to currentMaterial(). Captions come from $.i18n.t keys
			// resolved in the browser.
			writer.Write(
				"<div id=\"materials-list\" data-bind=\"foreach: materials\">\n" +
				"    <div  class=\"theme\" data-bind=\"click: function(data, event) { $parent.selectMaterial(data); }, \r\n" +
				"        css: { 'selected-material': $data === $parent.currentMaterial() }\">\n" +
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
				"                                <div class=\"text\"  data-bind=\"text: $.i18n.t('passedLabel')\"></div>\n" +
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
