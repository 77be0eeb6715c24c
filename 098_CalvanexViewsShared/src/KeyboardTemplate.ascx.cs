/*
 * Defines a user control that renders a fixed on-screen keyboard as one block of static HTML, with
 * no server-side logic or data binding. When the framework initializes the control,
 * FrameworkInitialize builds its control tree, and that tree holds a single LiteralControl with
 * five rows of buttons. Each key carries data-kb-* attributes: a class (numbers, chars, letters or
 * system), and either one value or separate Russian and English values. Nothing in the markup
 * handles clicks, so any behaviour depends on client code that reads those attributes.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace Calvanex.Views.Shared
{
	/// <summary>
	/// View control for the keyboard; its output is the same on every request because it has no
	/// properties or model-driven markup.
	/// </summary>
	public class KeyboardTemplateUserControl : ViewUserControl
	{
		 public KeyboardTemplateUserControl()
		 {
			 // The virtual path ties this instance to its .ascx location, so that relative URLs
			 // and the control's identity resolve against ~/Views/Shared.
			 AppRelativeVirtualPath = "~/Views/Shared/KeyboardTemplate.ascx";
			 if ((__initialized == false))
			 {
				 __initialized = true;
			 }
		 }

		/// <summary>
		/// Backed by a static field, so a value set through any instance is seen by every instance
		/// of this control in the application domain.
		/// </summary>
		[Obsolete]
		 protected override int AutoHandlers
		 {
			 get
			 {
				 return __autoHandlers;
			 }
			 set
			 {
				 __autoHandlers = value;
			 }
		 }
		 /// <summary>
		 /// A direct cast of Context.ApplicationInstance; an application object of an unrelated
		 /// type would raise InvalidCastException here rather than return null.
		 /// </summary>
		 protected global::System.Web.HttpApplication ApplicationInstance
		 {
			 get
			 {
				 return ((global::System.Web.HttpApplication)(Context.ApplicationInstance));
			 }
		 }
		 /// <summary>
		 /// A direct cast to DefaultProfile; if a custom profile type not derived from it is
		 /// configured, reading this property throws InvalidCastException.
		 /// </summary>
		 protected global::System.Web.Profile.DefaultProfile Profile
		 {
			 get
			 {
				 return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
			 }
		 }
		 #region Control Tree Building
		 
		 /// <summary>
		 /// The control passed in is not used; the tree is always built on this instance.
		 /// </summary>
		 private void @__BuildControlTree(KeyboardTemplateUserControl @__ctrl)
		 {
			 @__BuildControl__ctrl();
		 }
		 private void @__BuildControl__ctrl()
		 {
			 global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(this));
			 // The whole keyboard is one literal, so no key can be reached as a server control.
			 // Letter keys with only data-kb-val-ru have no English value and exist only in the
			 // Russian layout. The backspace key and both language toggles share the system class
			 // and differ by data-kb-subclass.
			 @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"<div class=""keyboard-row row-1 center-block"">
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""1"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""2"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""3"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""4"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""5"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""6"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""7"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""8"" />
	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""9"" />

	<button class=""keyboard-button"" data-kb-class=""numbers"" data-kb-val=""0"" />
	<button class=""keyboard-button"" data-kb-class=""chars"" data-kb-val=""-"" />
	<button class=""keyboard-button"" data-kb-class=""system"" data-kb-subclass=""erase-backspace"" data-kb-val=""-"" style=""width: 8.1vw;"">
		<img src=""/Content/Images/briefing-kb-backspace.png"" />
	</button>
</div>
<div class=""keyboard-row row-2 center-block"">
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""й"" data-kb-val-en=""q"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ц"" data-kb-val-en=""w"" />		
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""у"" data-kb-val-en=""e"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""к"" data-kb-val-en=""r"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""е"" data-kb-val-en=""t"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""н"" data-kb-val-en=""y"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""г"" data-kb-val-en=""u"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ш"" data-kb-val-en=""i"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""щ"" data-kb-val-en=""o"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""з"" data-kb-val-en=""p"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""х"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ъ"" />
</div>
<div class=""keyboard-row row-3 center-block"">
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ф"" data-kb-val-en=""a"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ы"" data-kb-val-en=""s"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""в"" data-kb-val-en=""d"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""а"" data-kb-val-en=""f"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""п"" data-kb-val-en=""g"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""р"" data-kb-val-en=""h"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""о"" data-kb-val-en=""j"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""л"" data-kb-val-en=""k"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""д"" data-kb-val-en=""l"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ж"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""э"" />
</div>
<div class=""keyboard-row row-4 center-block"">
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""я"" data-kb-val-en=""z"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ч"" data-kb-val-en=""x"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""с"" data-kb-val-en=""c"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""м"" data-kb-val-en=""v"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""и"" data-kb-val-en=""b"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""т"" data-kb-val-en=""n"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ь"" data-kb-val-en=""m"" />
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""б"" />	
	<button class=""keyboard-button"" data-kb-class=""letters"" data-kb-val-ru=""ю"" />
	<button class=""keyboard-button"" data-kb-class=""chars"" data-kb-val=""."" />
</div>
<div class=""keyboard-row row-5 center-block"">
	<button class=""keyboard-button"" data-kb-class=""system"" data-kb-subclass=""lang"" data-kb-val=""."" style=""width: 6.83vw; font-size: 20pt;"">Рус/Eng</button>
	
	<button class=""keyboard-button"" data-kb-class=""chars"" data-kb-val="" "" style=""width: 25.28vw; vertical-align: top;"" />
	<button class=""keyboard-button"" data-kb-class=""system"" data-kb-subclass=""lang"" data-kb-val=""."" style=""width: 6.83vw; font-size: 20pt;"">Рус/Eng</button>
</div>
"));
		 }
		 
		 /// <summary>
		 /// The base initialization has to run first. The control tree is built last, once the
		 /// string resource pointer is in place.
		 /// </summary>
		 protected override void FrameworkInitialize()
		 {
			 base.FrameworkInitialize();
			 base.SetStringResourcePointer(_stringResource, 0);
			 @__BuildControlTree(this);
		 }

		 #endregion

		 #pragma warning disable 1591

		 private static bool __initialized;
		 private static object _stringResource;

		 /// <summary>
		 /// Static storage behind AutoHandlers, shared by all instances.
		 /// </summary>
		 private static int __autoHandlers;

		 #pragma warning restore 1591
	}
}
