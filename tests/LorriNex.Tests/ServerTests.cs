using System;
using System.Threading.Tasks;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using Xunit;

namespace LorriNex.Tests
{
    public class ServerTests
    {
        private static LorriNexConfig SignInAs(string email, string password)
        {
            ServerSupport.StartServer();
            return TestSupport.UpdateConfig(config =>
            {
                config.UserInfo.Email = email;
                config.UserInfo.Password = password.EncryptSfText();
                config.UserInfo.Token = "";
            });
        }

        [Fact]
        public async Task LoginNeedsTheRightPasswordAndThenGivesATokenAndTheUser()
        {
            var config = SignInAs("anna@lorrinex.test", "Wrong-Pass");
            Assert.Equal("failed", (await LicenseUtils.Login(config)).ResultField);

            config = SignInAs("Anna@LorriNex.test", "Anna-Pass-1");
            Assert.Equal("success", (await LicenseUtils.Login(config)).ResultField);
            Assert.NotEmpty(config.UserInfo.Token);
            Assert.True(config.UserInfo.TokenExpiry > DateTime.Now);
            Assert.Equal("101", config.UserInfo.FullUserInfo.UserIDField);
        }

        [Fact]
        public async Task SigningMovesThePendingDocumentToCompletedWithAnAuditEntry()
        {
            var config = SignInAs("anna@lorrinex.test", "Anna-Pass-1");
            await LicenseUtils.Login(config);
            var api = ApiHelper.GetLorriNexApi();
            var sign = new WorkflowSignRequest { TokenField = config.UserInfo.TokenField, DocIDField = "1", LatitudeField = "0", LongitudeField = "0",
                LoginUserNameField = config.UserInfo.Email, LoginPasswordField = "Anna-Pass-1", SignReasonField = "I Accept This Document." };

            Assert.Equal("success", (await api.WorkflowSign(sign, "", "", config.InstallId)).ResultField);

            var pending = await api.GetPendingDocuments(new GetPendingDocumentsRequest { TokenField = config.UserInfo.TokenField }, "", "", config.InstallId);
            Assert.DoesNotContain(pending.PendingDocumentsListField, doc => doc.DocIDField == 1);
            var completed = await api.GetCompletedInfoValues(new GetCompletedInfoValuesRequest { TokenField = config.UserInfo.TokenField }, "", "", config.InstallId);
            Assert.Contains(completed.CompletedInfoFieldsField, doc => doc.DocIDField == 1);
            var audit = await api.GetDocumentAudit(new GetDocumentAuditRequest { TokenField = config.UserInfo.TokenField, DocIdField = "1" }, "", "", config.InstallId);
            Assert.Contains(audit.ActivityField, entry => entry.UserField == "Anna Smith" && entry.EventField.Contains("Signed") && entry.LocationField == "0,0");
        }

        [Fact]
        public async Task ActionsAreRefusedForAnotherActionAWrongPasswordOrAnUnknownToken()
        {
            var config = SignInAs("anna@lorrinex.test", "Anna-Pass-1");
            await LicenseUtils.Login(config);
            var api = ApiHelper.GetLorriNexApi();
            var sign = new WorkflowSignRequest { TokenField = config.UserInfo.TokenField, DocIDField = "3", LoginUserNameField = config.UserInfo.Email, LoginPasswordField = "Anna-Pass-1" };

            Assert.NotEqual("success", (await api.WorkflowSign(sign, "", "", config.InstallId)).ResultField);
            sign.DocIDField = "1";
            sign.LoginPasswordField = "Wrong-Pass";
            Assert.NotEqual("success", (await api.WorkflowSign(sign, "", "", config.InstallId)).ResultField);
            Assert.NotEqual("success", (await api.ApproveDocument(new ApproveDocumentRequest { TokenField = new Token { TokenField = "unknown" }, DocIDField = 3 }, "", "", config.InstallId)).ResultField);
            Assert.Null((await api.GetDocumentThumbnail(new GetDocumentThumbnailRequest { TokenField = config.UserInfo.TokenField, DocIDField = 1, PageNumberField = 3 }, "", "", config.InstallId)).EncodedImageField);
        }

        [Fact]
        public async Task LicenceCheckIsRefusedForASignedInUser()
        {
            await LicenseUtils.Login(SignInAs("anna@lorrinex.test", "Anna-Pass-1"));
            Assert.Equal("Licence validation is not available", await LicenseUtils.ValidateLicense(new[] { "2", "3", "4" }));
        }
    }
}
