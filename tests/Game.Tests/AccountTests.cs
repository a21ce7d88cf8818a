// Job A2: the e-mail account screens: create, log out, sign in (right and wrong), reset the password, start anew.
using System.Linq;
using UnityEngine;
using Xunit;

namespace ClientTests
{
	public class AccountTests
	{
		static UIAccountOverlay Accounts => GameManager.Instance.uiWindows.signInOverlay.GetComponent<UIAccountOverlay>();

		static void Register(string email, string password)
		{
			UINewAccount form = Accounts.newAccount.GetComponent<UINewAccount>();
			form.termsTogle.value = true;
			form.email.value = email;
			form.password.value = form.passwordRetype.value = password;
			form.Submit();
			PlayerLoop.Run(0.5f);
		}

		static void SignIn(string email, string password)
		{
			UIAccountSignIn form = Accounts.signIn.GetComponent<UIAccountSignIn>();
			form.email.value = email;
			form.password.value = password;
			form.LogIn();
			PlayerLoop.RunFrame();
			PlayerLoop.RunUntil(() => !GameManager.isInitialising, 10);
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void CreateLogOutAndSignInAgain()
		{
			Boot.Start();
			int first = Game.Instance.User.Id;
			Register("alice@example.com", "secret1");
			Assert.Equal("alice@example.com", AccountManager.accountEmail);
			Assert.Equal("alice@example.com", Boot.Server.State.Find(first).Email);

			AccountManager.LogOutOfAccountWithWindow();
			PlayerLoop.Run(0.5f);
			Assert.True(Accounts.gameObject.activeInHierarchy);

			AccountManager.StartNewAccount();
			Assert.True(Boot.InCity());
			Assert.NotEqual(first, Game.Instance.User.Id);
			Register("bob@example.com", "secret2");
			AccountManager.LogOutOfAccount();
			PlayerLoop.Run(0.5f);

			SignIn("alice@example.com", "secret1");
			Assert.True(Boot.InCity());
			Assert.Equal(first, Game.Instance.User.Id);
		}

		[Fact]
		public void FormsAnswerBadInputAsTheClientsScreensDo()
		{
			Boot.Start();
			Register("alice@example.com", "secret1");
			AccountManager.StartNewAccount();
			Assert.True(Boot.InCity());
			UINewAccount form = Accounts.newAccount.GetComponent<UINewAccount>();
			Register("alice@example.com", "secret1");
			Assert.Equal("Email already exists.", form.verificationInfo.text);
			Register("", "secret1");
			Assert.Equal(I2.Loc.ScriptLocalization.EmailAddressNotValid, form.verificationInfo.text);
			Register("carol@example.com", "short");
			Assert.Equal(I2.Loc.ScriptLocalization.PasswordTooShort, form.verificationInfo.text);

			UIAccountSignIn signIn = Accounts.signIn.GetComponent<UIAccountSignIn>();
			SignIn("", "secret1");
			Assert.Equal(I2.Loc.ScriptLocalization.EmailAddressNotValid, signIn.infoData.text);
			SignIn("alice@example.com", "wrong-password");
			Assert.Equal(I2.Loc.ScriptLocalization.InvalidLoginCredentials, signIn.infoData.text);
			Assert.False(GameManager.isGameInit);
		}

		[Fact]
		public void ResetPasswordSucceedsForAKnownAddressOnly()
		{
			Boot.Start();
			Register("alice@example.com", "secret1");
			UIResetPassword reset = Accounts.forgotPassword.GetComponent<UIResetPassword>();
			reset.account.value = "nobody@example.com";
			reset.GoResetAccountPassword();
			PlayerLoop.Run(0.5f);
			Assert.True(reset.actionButton.isEnabled);
			reset.account.value = "alice@example.com";
			reset.GoResetAccountPassword();
			PlayerLoop.Run(0.5f);
			Assert.False(reset.actionButton.isEnabled);
		}
	}
}
