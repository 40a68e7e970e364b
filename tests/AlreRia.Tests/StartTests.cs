/*
 * Checks the first screens: a fresh session opens on LoginPageView and its email button leads to
 * LoginWithEmailView. A password of one space counts as blank, so the localized prompt appears and
 * the Store issues no token.
 */
using Xunit;

namespace AlreRia.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheSignInScreen()
        {
            using (var app = new AppSession())
            {
                Assert.Equal("LoginPageView", app.Top);
                app.Do("tap LoginEmailButton");
                Assert.Equal("LoginWithEmailView", app.Top);
            }
        }

        [Fact]
        public void SigningInWithABlankFieldShowsTheLocalizedMessageAndSendsNothing()
        {
            using (var app = new AppSession())
            {
                // The space is quoted so the type command keeps it as the password.
                app.Do("tap LoginEmailButton", "type edittextEmail ann@test.example", "type edittextPassword \" \"", "tap LoginButton");
                Assert.Equal("Please fill the fields", app.Text("alertMessageTextView"));
                Assert.Empty(app.Store.Tokens);
            }
        }
    }
}
