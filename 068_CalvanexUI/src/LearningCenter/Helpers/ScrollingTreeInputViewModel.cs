/*
 * Two plain settings classes with no behaviour of their own. ScrollingOptions sets up a scrolling
 * tree control: its size, search, buttons, checkboxes, selection modes, request and autocomplete
 * URLs, locale and display flags. ScrollingTabOptions holds the ids, post target and string hooks
 * (OnConfirm, BeforeRequest, AfterRequest) for the tab or dialog that hosts such a control.
 * Neither class checks or links its values, so their meaning is fixed by whatever code reads them.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Web;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.UI.LearningCenter.Helpers
{
    /// <summary>
    /// The constructor turns on a few flags. Every other property keeps its language default: false
    /// for bools, 0 for Height, Width, DefaultLevel and MaxLenght, and null for strings.
    /// </summary>
    public class ScrollingOptions
    {
        public string Id { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool FixedHeight { get; set; }
        public bool UseParentHeight { get; set; }
        public bool UseMinHeight { get; set; }
        public bool Search { get; set; }
        public bool Buttons { get; set; }
        public bool LevelButton { get; set; }
        public bool CreateButton { get; set; }
        public bool HasActionBeforeCreate { get; set; }

        public bool WithUntitledGroup { get; set; }

        public bool Checkboxes { get; set; }
        public bool UseMultipleSelect { get; set; }
        public bool UseToggle { get; set; }
        public bool ViewOnly { get; set; }
        public bool ShowOnlySelected { get; set; }

        public string RequestUrl { get; set; }
        public string Locale { get; set; }

        public string ButtonLinkId { get; set; }
        public string ButtonLinkTitle { get; set; }

        public string ScrollingContainerId { get; set; }
        public string ScrollingContainerClasses { get; set; }
        public string ScrollingContainerStyle { get; set; }
        public string AutocompleteOptionsUrl { get; set; }
        public string AutocompleteScrollItemsUrl { get; set; }
        public int DefaultLevel { get; set; }
        public bool ShowValues { get; set; }
        public bool ShowBreadcrumb { get; set; }
        public bool ShowStatus { get; set; }
        public bool ShowChildsOfSelected { get; set; }
        public int MaxLenght { get; set; }
        public bool UseMaximaze { get; set; }

        /// <summary>
        /// Defaults: untitled group, checkboxes, toggle and level button on, and Locale set to
        /// "ru-Ru". ShowOnlySelected is set to false, which it would be anyway.
        /// </summary>
        public ScrollingOptions()
        {
            WithUntitledGroup = true;
            Checkboxes = true;
            UseToggle = true;
            Locale = "ru-Ru";
            LevelButton = true;
            ShowOnlySelected = false;
        }
    }

    /// <summary>
    /// Has no constructor, so every bool starts false and every string starts null until the caller
    /// sets it.
    /// </summary>
    public class ScrollingTabOptions
    {
        public string DialogId { get; set; }

        public string TabId { get; set; }
        public string InputId { get; set; }
        public string ScrollingId { get; set; }
        public string ScrollingViewId { get; set; }
        public string ButtonLinkId { get; set; }
        public string PostUrl { get; set; }
        public string PostUrlByFunction { get; set; }
        public string PostParams { get; set; }

        public bool ConfirmOnlyWithSelected { get; set; }

        public bool CreationRestricted { get; set; }
        public string CreationRestrictedVariable { get; set; }

        public string CreationRestrictedErrorMessage { get; set; }

        public bool SelectWhenOpen { get; set; }
        public string OnConfirm { get; set; }

        public string BeforeRequest { get; set; }
        public string AfterRequest { get; set; }
    }
}
