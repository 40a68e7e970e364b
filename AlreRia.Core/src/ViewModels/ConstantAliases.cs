/*
 * Re-exposes BaseViewModel's string constants under several static classes in two namespaces, so
 * code in either namespace can reach the same keys by the class name it already uses. No class
 * holds values of its own; each member is defined only by its BaseViewModel constant.
 */
namespace AlreRia.Core.Api.Common
{
    /// <summary>
    /// The same keys as BaseViewModel's constants, under the name the login and account screens use.
    /// </summary>
    public static class RequestResponse
    {
        /// <summary>
        /// Because these are const fields, callers copy the value when they are built. After
        /// changing a BaseViewModel constant, rebuild every project that uses an alias.
        /// </summary>
        public const string SUCCESS = ViewModels.BaseViewModel.SUCCESS;
        public const string REQUEST_FAILED = ViewModels.BaseViewModel.REQUEST_FAILED;
        public const string ERROR = ViewModels.BaseViewModel.ERROR;
        public const string RESPONSE = ViewModels.BaseViewModel.RESPONSE;
        public const string APP_VERSION = ViewModels.BaseViewModel.APP_VERSION;
    }
}

namespace AlreRia.Core.ViewModels
{
    /// <summary>
    /// The same keys as BaseViewModel's constants, under the names the other screens use.
    /// </summary>
    public static class LocalizeConstants
    {
        public const string CANCEL = BaseViewModel.CANCEL;
        public const string CONFIRM = BaseViewModel.CONFIRM;
        public const string OK = BaseViewModel.OK;
        public const string OOPPS = BaseViewModel.OOPPS;
    }

    /// <summary>
    /// Repeats two of RequestResponse's keys inside the ViewModels namespace; both resolve to the
    /// same BaseViewModel values.
    /// </summary>
    public static class ResponseTags
    {
        public const string RESPONSE = BaseViewModel.RESPONSE;
        public const string APP_VERSION = BaseViewModel.APP_VERSION;
    }

    public static class Texts
    {
        public const string OOPPS = BaseViewModel.OOPPS;
    }

    /// <summary>
    /// Holds the largest set of aliases, adding YES, NO and SUCCESSFULLY to keys the other classes
    /// also expose.
    /// </summary>
    public static class ViewModelsContants
    {
        public const string CANCEL = BaseViewModel.CANCEL;
        public const string ERROR = BaseViewModel.ERROR;
        public const string OOPPS = BaseViewModel.OOPPS;
        public const string YES = BaseViewModel.YES;
        public const string NO = BaseViewModel.NO;
        public const string OK = BaseViewModel.OK;
        public const string SUCCESSFULLY = BaseViewModel.SUCCESSFULLY;
    }
}
