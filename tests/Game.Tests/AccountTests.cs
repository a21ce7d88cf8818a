// Job A2: the e-mail account screens from the More menu's account window and the sign-in overlay: create, log out,
// sign in (right and wrong), start a new game, reset the password.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class AccountTests
	{
		/// <summary>
		/// Taps and typing go through SocialTests' helpers, so both suites drive the screens the
		/// same way.
		/// </summary>
		static void Tap(string path) => SocialTests.Tap(path);

		static void Type(string path, string text) => SocialTests.Type(path, text);

		/// <summary>
		/// The overlay component whose newAccount, signIn and forgotPassword children are the three
		/// account forms; the tests read them to see which form is up and what it says.
		/// </summary>
		static UIAccountOverlay Accounts => GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();

		// The account window of the More menu.
		internal static void MyAccount()
		{
			Tap("More Button");
			Tap("uiMoreMenu/contentGrid/My Account Button");
		}

		/// <summary>
		/// The same password goes into both password fields, so the retype check always matches and
		/// any refusal comes from the address, the length or the terms toggle.
		/// </summary>
		internal static void Register(string email, string password)
		{
			Type("signInOverlay/newAccount/email", email);
			Type("signInOverlay/newAccount/password", password);
			Type("signInOverlay/newAccount/passwordRetype", password);
			Tap("signInOverlay/newAccount/Submit Button");
		}

		/// <summary>
		/// After the login tap, frames run until GameManager is no longer initialising, with a
		/// limit of 10; the result isn't asserted, so each caller checks the outcome itself.
		/// </summary>
		internal static void SignIn(string email, string password)
		{
			Type("signInOverlay/signIn/email", email);
			Type("signInOverlay/signIn/password", password);
			Tap("signInOverlay/signIn/Log In Button");
			PlayerLoop.RunUntil(() => !GameManager.isInitialising, 10);
		}

		[Fact]
		public void CreateLogOutStartANewGameAndSignInAgain()
		{
			Boot.Start();
			// The first account's id is kept so the test can tell, after the new game, whether
			// signing in brings back this account or stays on the new one.
			int first = Game.Instance.User.Id;
			MyAccount();
			Tap("My Account/loggedOut/Create Account Button");
			// The terms toggle comes first, because the form refuses an account while the terms
			// are unaccepted.
			Tap("signInOverlay/newAccount/termsTogle");
			Register("alice@example.com", "secret1");
			Assert.True(Accounts.newAccount.GetComponent<UINewAccount>().validationOverlay.activeSelf);
			// The server's record for the first player now holds the address, so the account
			// exists before the validation overlay is dismissed.
			Assert.Equal("alice@example.com", Boot.Server.State.Find(first).Email);
			Tap("validationOverlay/Continue Button");

			MyAccount();
			Assert.Contains("/userEmail: alice@example.com", SocialTests.Show("My Account"));
			Tap("My Account/loggedIn/Logout Button");
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(Accounts.signIn.activeInHierarchy);

			Tap("signInOverlay/signIn/New Game Button");
			Tap("generalModalWithConfirmation/okButton");
			Assert.True(Boot.InCity());
			// A new game gives a different user id, and the account window for it shows no
			// address.
			Assert.NotEqual(first, Game.Instance.User.Id);
			Tap("Select Player Side/Close Button");
			MyAccount();
			Assert.DoesNotContain("alice@example.com", SocialTests.Show("My Account"));
			Tap("My Account/loggedOut/Sign In Button");
			Tap("generalModalWithConfirmation/okButton");
			SignIn("alice@example.com", "secret1");
			Assert.True(Boot.InCity());
			Assert.Equal(first, Game.Instance.User.Id);
		}

		[Fact]
		public void FormsAnswerBadInputAsTheClientsScreensDo()
		{
			Boot.Start();
			MyAccount();
			Tap("My Account/loggedOut/Create Account Button");
			UINewAccount form = Accounts.newAccount.GetComponent<UINewAccount>();
			Register("alice@example.com", "secret1");
			// Only the text before the first '{' of the localized error is compared, because the
			// label fills that placeholder at runtime.
			Assert.Contains(I2.Loc.ScriptLocalization.acceptPPandToSError.Split('{')[0], form.termsTogleLabel.text);
			Tap("signInOverlay/newAccount/termsTogle");
			Register("", "secret1");
			Assert.Equal(I2.Loc.ScriptLocalization.EmailAddressNotValid, form.verificationInfo.text);
			Register("alice@example.com", "short");
			Assert.Equal(I2.Loc.ScriptLocalization.PasswordTooShort, form.verificationInfo.text);
			// All three refused submissions sent nothing: the server still has exactly one player,
			// and that player has no address.
			Assert.Null(Boot.Server.State.Players.Single().Email);

			Register("alice@example.com", "secret1");
			Tap("validationOverlay/Continue Button");
			MyAccount();
			Tap("My Account/loggedIn/Logout Button");
			Tap("generalModalWithConfirmation/okButton");
			UIAccountSignIn signIn = Accounts.signIn.GetComponent<UIAccountSignIn>();
			SignIn("", "secret1");
			Assert.Equal(I2.Loc.ScriptLocalization.EmailAddressNotValid, signIn.infoData.text);
			SignIn("alice@example.com", "wrong-password");
			Assert.Equal(I2.Loc.ScriptLocalization.InvalidLoginCredentials, signIn.infoData.text);
			Assert.True(signIn.infoData.gameObject.activeInHierarchy);
			// The wrong password shows the error label, and the game doesn't start loading.
			Assert.False(GameManager.isGameInit);
		}

		[Fact]
		public void ResetPasswordSucceedsForAKnownAddressOnly()
		{
			Boot.Start();
			MyAccount();
			Tap("My Account/loggedOut/Create Account Button");
			Tap("signInOverlay/newAccount/termsTogle");
			Register("alice@example.com", "secret1");
			Tap("validationOverlay/Continue Button");
			MyAccount();
			Tap("My Account/loggedIn/Sign In Button");
			Tap("generalModalWithConfirmation/okButton");
			Tap("signInOverlay/signIn/Forgot Password Button");
			UIResetPassword reset = Accounts.forgotPassword.GetComponent<UIResetPassword>();
			Type("signInOverlay/forgotPassword/account", "nobody@example.com");
			Tap("signInOverlay/forgotPassword/actionButton");
			// An unknown address leaves the action button enabled; only the known address disables
			// it, which marks the request as accepted.
			Assert.True(reset.actionButton.isEnabled);
			Type("signInOverlay/forgotPassword/account", "alice@example.com");
			Tap("signInOverlay/forgotPassword/actionButton");
			Assert.False(reset.actionButton.isEnabled);
		}
	}
}
