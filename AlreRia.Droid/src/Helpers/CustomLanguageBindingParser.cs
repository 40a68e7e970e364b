/*
 * Plugs a custom binding-language parser into MvvmCross.
 */
using MvvmCross.Binding.Parse.Binding.Lang;

namespace AlreRia.Droid.Helpers
{
    public class CustomLanguageBindingParser : IMvxLanguageBindingParser
    {
    }
}
