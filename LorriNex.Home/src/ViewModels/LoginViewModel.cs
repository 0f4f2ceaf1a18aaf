/*
 * Signs a user in against the API and records the result in the config resolved from Bootstrapper.
 * Login sends the request with the entry assembly's name and version and the install id. On a
 * success result it copies the lower-cased email, the password passed through EncryptSfText, and
 * the token with its expiry into config.UserInfo. It then fetches the full user info with that
 * token and saves the config. KeepLoggedInVal reads and writes the remember flag directly on the
 * resolved config.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Translations;

namespace LorriNex.Home.ViewModels
{
	public class LoginViewModel : BaseTranslatedViewModel, INotifyPropertyChanged
	{
		public LoginViewModel()
		{
			// Starts as a failed result, so LoginResult is never null before Login has run.
			LoginResult = new LoginResponse() { ResultField = "failed" };
			_ = KeepLoggedInVal;
			
		}
		public string BtnLogin => LanguageUtils.Translated("btnLogin", "Log In");

		public string EmailTranslated=>LanguageUtils.Translated("EmailHeader", "Email");


		public string PasswordTranslated=>LanguageUtils.Translated("PasswordField", "Password");


		public LoginResponse LoginResult { get; private set; }

		
		public bool KeepLoggedInVal
		{
			get => Bootstrapper.Resolve<LorriNexConfig>().UserInfo.KeepLoggedIn;
			set
			{
				var config = Bootstrapper.Resolve<LorriNexConfig>();
				config.UserInfo.KeepLoggedIn = value;
				// The save is started in the background and not awaited, so the change
				// notification below fires before the config reaches disk.
				Task.Run(() => ConfigManager.UpdateConfig(config));
				OnPropertyChanged();
			}
		}
		
		public string KeepLoggedIn => LanguageUtils.Translated("RememberBox", "Remember Me");
		public async Task<bool> Login(LoginRequest request) 
		{
			LoginResult = await ApiHelper.GetLorriNexApi().Login(request,
				System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name??"",
				System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString()??"",
				Bootstrapper.Resolve<LorriNexConfig>().InstallId);

			// The comparison ignores case, so "Success" also passes; any other result returns
			// false with nothing written to the config.
			if (LoginResult.ResultField.ToLower() != "success")
			{
				return false;
			}

			var config = Bootstrapper.Resolve<LorriNexConfig>();
			
			// UserInfo is created when absent, so the assignments below always have an object to
			// write into.
			config.UserInfo ??= new LorriNex.Core.Models.Information.UserInfo();

			config.UserInfo.Email = request.UserNameField.ToLowerInvariant();
			
			config.UserInfo.Password =request.PasswordField.EncryptSfText();
	
			
			config.UserInfo.Token = LoginResult.TokenField.TokenField;
			
			config.UserInfo.TokenExpiry = LoginResult.TokenField.TokenExpiryField;

		
			var  fullUserInfo  = await ApiHelper.GetLorriNexApi().GetUserInfo(new()
                {
                    TokenField =  LoginResult.TokenField,
                    UserEmailField = request.UserNameField.ToLowerInvariant()
                }, System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name??"",
				System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString()??"",
				Bootstrapper.Resolve<LorriNexConfig>().InstallId);
			
			
			config.UserInfo.FullUserInfo = fullUserInfo;
				

			// This is the only save in Login; if GetUserInfo throws, it is never reached and the
			// exception goes to the caller.
			await ConfigManager.UpdateConfig(config);

			return true;
		}
		

		public event PropertyChangedEventHandler? PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
