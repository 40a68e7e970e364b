/*
 * Carries the email, password and remember-me flag that IApiManager.Login takes.
 */
namespace AlreRia.Core.Data
{
    public interface ILoginData
    {
        string Email { get; set; }

        string Password { get; set; }

        bool RememberMe { get; set; }
    }
}
