/*
 * Bundles a title, a list of lookup options, an optional search placeholder and a multi-select
 * flag into one object whose values are fixed once the constructor runs.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using System.Collections.Generic;
using RenbeBex.Services.CommonContracts;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using FluentValidation;
using RenbeBex.Views;
using RenbeBex.UserControls;

namespace RenbeBex.Views
{
    public class OptionsPageArgs
    {
        public OptionsPageArgs(string title, List<LookupValue> options, string searchPlaceholder = null, bool isMultipleSelect = false)
        {
            Title = title;
            // The caller's list is stored by reference, so later changes to that list show through
            // Options.
            Options = options;
            SearchPlaceholder = searchPlaceholder;
            IsMultipleSelect = isMultipleSelect;
        }

        public string Title { get; }

        public List<LookupValue> Options { get; }

        public string SearchPlaceholder { get; }
        public bool IsMultipleSelect { get; }
    }
}
