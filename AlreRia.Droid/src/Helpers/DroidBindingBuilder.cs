/*
 * An MvvmCross binding builder subclass with no additions of its own.
 */
using MvvmCross.Binding;

namespace AlreRia.Droid.Helpers
{
    public class DroidBindingBuilder : MvxBindingBuilder
    {
    }
}
