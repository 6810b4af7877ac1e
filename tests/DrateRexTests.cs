/*
 * Drives the client managers' callback-style web calls end to end and checks what each call hands
 * back. Each test starts an Async call through Wait, which stores the item given to the callback
 * and pumps messages until it arrives. The test then checks the item's Exception flag, its
 * ExceptionMessage and its data. Refusals from the server come back inside the item with a message
 * that starts with "2:", not as thrown exceptions. BaseClient2.CallWebApi differs: its Task faults
 * instead. Unique keeps registered phones and emails apart, and several tests rely on call order,
 * such as registering before logging in.
 */
using System;
using System.Net.Http;
using DrateRex;
using DrateRex.ESManager;
using DrateRex.EnterpriseManager;
using syneTia;
using Xunit;
using ZalveraCloudEntity;
using ZalveraCloudEntity.Enterprise;

namespace Tests
{
    // The web service calls: the managers' Async calls and BaseClient2.CallWebApi, against the
    // stand-in server in stubs/.
    public class DrateRexTests
    {
        // Starts an Async call and waits for its handler, pumping messages in case the worker
        // posts its completion to a Windows Forms context.
        internal static T Wait<T>(Action<Action<T>> start) where T : class
        {
            // Stays null until the callback runs, so null means "not yet". The class constraint is
            // what allows that, but a handler that passes null itself cannot be told apart from
            // one that never ran, and it fails the NotNull check.
            T result = null;
            start(item => result = item);
            // If PumpUntil returns before the callback has set result, the NotNull assertion below
            // is what fails the test.
            ControlTests.PumpUntil(() => result != null, 20000);
            Assert.NotNull(result);
            return result;
        }

        internal static string Unique()
        {
            // The "N" format gives 32 hex digits with no hyphens. The first 10 serve as a fresh
            // phone number or email name, so a rerun against the same server does not meet an
            // already registered user.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static UserItem RegisterPhone(string phone, string password)
        {
            // The item => done(item) lambda adapts the manager's callback to Wait's setter. The
            // item is returned even on failure, so each caller checks its Exception flag itself.
            return Wait<UserItem>(done => UserRegisterManager.RegisterPhoneUserAsync(new UserItem { Phone = phone, Password = password }, item => done(item)));
        }

        private static EsUserItem Login(string userName, string password)
        {
            // The phone or email serves as UserName. A refused login still returns an item, with
            // Exception set, so callers can assert the refusal.
            return Wait<EsUserItem>(done => EsAuthManager.EsUserLoginAsync(new EsUserItem { UserName = userName, Password = password }, item => done(item)));
        }

        [Fact]
        public void RegisteredUserLogsInAndWrongPasswordIsRefused()
        {
            var phone = Unique();
            // Registration must succeed first, or the refused login further down would fail for a
            // missing user rather than for the wrong password.
            Assert.False(RegisterPhone(phone, "secret").Exception);

            var login = Login(phone, "secret");
            Assert.False(login.Exception, login.ExceptionMessage);
            Assert.False(string.IsNullOrEmpty(login.Token));

            // Same user, different password: the server's refusal arrives inside the item, with
            // Exception true and the "2:" prefixed message, rather than as a thrown exception.
            var wrong = Login(phone, "guess");
            Assert.True(wrong.Exception);
            Assert.Equal("2:用户名或密码错误", wrong.ExceptionMessage);
        }

        [Fact]
        public void MessageListGivesTheAskedPage()
        {
            // Page 2 with size 2 skips (2 - 1) * 2 = 2 messages, so of the five messages it should
            // hold ids 3 and 4.
            var page = Wait<EsMessageList>(done => EMessageManager.EsMessageListAsync(new EsMessageItem { PageNum = 2, PageSize = 2 }, item => done(item)));
            Assert.False(page.Exception, page.ExceptionMessage);
            Assert.Equal(5, page.TotalCount);
            Assert.Equal(new[] { 3, 4 }, page.EsMessageItems.ConvertAll(m => m.Id));
            Assert.Equal("维护通知", page.EsMessageItems[0].Title);
        }

        [Fact]
        public void MessageReadIsLoggedAndAnUnknownMessageIsRefused()
        {
            var first = Wait<EsMessageLogItem>(done => EMessageManager.EsAddEsMessageLogAsync(new EsMessageLogItem { MessageId = 1 }, item => done(item)));
            // Logging a read of the same MessageId twice makes two log entries, so the second id
            // must be larger than the first; reads are not merged.
            var second = Wait<EsMessageLogItem>(done => EMessageManager.EsAddEsMessageLogAsync(new EsMessageLogItem { MessageId = 1 }, item => done(item)));
            Assert.False(first.Exception, first.ExceptionMessage);
            Assert.True(second.Id > first.Id);

            // MessageId 99 names no message, so no log entry is made and the item comes back with
            // Exception set.
            var unknown = Wait<EsMessageLogItem>(done => EMessageManager.EsAddEsMessageLogAsync(new EsMessageLogItem { MessageId = 99 }, item => done(item)));
            Assert.True(unknown.Exception);
            Assert.Equal("2:消息不存在", unknown.ExceptionMessage);
        }

        [Fact]
        public void LatestClientVersionComesFromTheServer()
        {
            var version = Wait<EsClientVersionItem>(done => EsClientVersionManager.EsGetLatestClientVersionItemAsync(new EsClientVersionItem(), item => done(item)));
            Assert.False(version.Exception, version.ExceptionMessage);
            Assert.Equal("2.3.1.0", version.Version);

            // The server checks each Sign against the Timestamp sent with it, whatever the clock
            // does in between.
            for (var i = 0; i < 200; i++)
            {
                // Each pass sends a freshly signed request, and a single refused call out of the
                // 200 fails the test.
                version = Wait<EsClientVersionItem>(done => EsClientVersionManager.EsGetLatestClientVersionItemAsync(new EsClientVersionItem(), item => done(item)));
                Assert.False(version.Exception, version.ExceptionMessage);
            }
        }

        [Fact]
        public void FontIsActivatedAndRemovedOnceForTheLoggedInUser()
        {
            var phone = Unique();
            RegisterPhone(phone, "secret");
            // The token from this login ties the activation to this new user. A new user has no
            // activations, which is why TotalCount is expected to be exactly 1 after one add.
            var token = Login(phone, "secret").Token;
            // A factory rather than one shared item, so each call sends a new item instead of one
            // that an earlier call may have filled in.
            Func<EsFontActivateItem> font = () => new EsFontActivateItem { Token = token, FontName = "SimSun" };

            var added = Wait<EsFontActivateItem>(done => EsFontActivateManager.EsAddEsFontActivateAsync(font(), item => done(item)));
            Assert.False(added.Exception, added.ExceptionMessage);
            Assert.Equal(1, added.TotalCount);

            var removed = Wait<EsFontActivateItem>(done => EsFontActivateManager.EsRemoveFontActivateAsync(font(), item => done(item)));
            Assert.False(removed.Exception, removed.ExceptionMessage);

            // The first removal left nothing active for this user, so a second removal must be
            // refused.
            var again = Wait<EsFontActivateItem>(done => EsFontActivateManager.EsRemoveFontActivateAsync(font(), item => done(item)));
            Assert.True(again.Exception);
            Assert.Equal("2:字体未激活", again.ExceptionMessage);
        }

        [Fact]
        public void EmailUserRegistersOnceAndPasswordsAreReset()
        {
            var email = Unique() + "@example.com";
            Func<UserItem> user = () => new UserItem { Email = email, Password = "first" };
            var registered = Wait<UserItem>(done => UserRegisterManager.RegisterEmailUserAsync(user(), item => done(item)));
            Assert.False(registered.Exception, registered.ExceptionMessage);
            Assert.Equal(email, registered.Email);

            // The same email a second time is refused; only the message is checked here.
            var twice = Wait<UserItem>(done => UserRegisterManager.RegisterEmailUserAsync(user(), item => done(item)));
            Assert.Equal("2:Email已注册", twice.ExceptionMessage);

            // The reset carries Code, and the login below then uses the email as UserName with the
            // new password.
            var reset = Wait<UserItem>(done => UserRegisterManager.ResetEmailPwdAsync(new UserItem { Email = email, Password = "second", Code = "1234" }, item => done(item)));
            Assert.False(reset.Exception, reset.ExceptionMessage);
            Assert.False(Login(email, "second").Exception);

            var phone = Unique();
            RegisterPhone(phone, "first");
            // Without Code the phone reset is refused. The same request with Code is sent next and
            // its result is not checked: the two logins after it show the new password works and
            // the old one no longer does.
            var noCode = Wait<UserItem>(done => UserRegisterManager.ResetPhonePwdAsync(new UserItem { Phone = phone, Password = "second" }, item => done(item)));
            Assert.Equal("2:请输入验证码和新密码", noCode.ExceptionMessage);
            Wait<UserItem>(done => UserRegisterManager.ResetPhonePwdAsync(new UserItem { Phone = phone, Password = "second", Code = "1234" }, item => done(item)));
            Assert.False(Login(phone, "second").Exception);
            Assert.True(Login(phone, "first").Exception);
        }

        [Fact]
        public void MailsAreResentForAKnownAddressOnly()
        {
            var email = Unique() + "@example.com";
            Wait<UserItem>(done => UserRegisterManager.RegisterEmailUserAsync(new UserItem { Email = email, Password = "secret" }, item => done(item)));

            var register = Wait<UserItem>(done => UserRegisterManager.ResendRegisterEmailAsync(new UserItem { Email = email }, item => done(item)));
            Assert.False(register.Exception, register.ExceptionMessage);
            var reset = Wait<UserItem>(done => UserRegisterManager.ResendResetPwdEmailAsync(new UserItem { Email = email }, item => done(item)));
            Assert.False(reset.Exception, reset.ExceptionMessage);

            // An address that was never registered is refused. This shows that the two resends
            // above succeeded because the address was known.
            var unknown = Wait<UserItem>(done => UserRegisterManager.ResendResetPwdEmailAsync(new UserItem { Email = "nobody@example.com" }, item => done(item)));
            Assert.Equal("2:用户不存在", unknown.ExceptionMessage);
        }

        [Fact]
        public void WeChatQrSignInGivesTheScannedUser()
        {
            // The QR code URL must contain the ticket the server issued. That ticket is the only
            // link between the scan and the user lookups below.
            var scan = Wait<WeChatScanItem>(done => WeChatOfficialAccountsManager.SignInQrCodeAsync(new WeChatScanItem(), item => done(item)));
            Assert.False(scan.Exception, scan.ExceptionMessage);
            Assert.Contains(scan.Ticket, scan.QrCodeUrl);

            var user = Wait<UserItem>(done => WeChatOfficialAccountsManager.UserInfoAsync(new WeChatScanUserItem { Ticket = scan.Ticket }, item => done(item)));
            Assert.False(user.Exception, user.ExceptionMessage);
            Assert.False(string.IsNullOrEmpty(user.Guid));
            // The second lookup with the same ticket must resolve to the same Guid as the first.
            var again = Wait<UserItem>(done => WeChatOfficialAccountsManager.UserInfoTestAsyncAsync(new WeChatScanUserItem { Ticket = scan.Ticket }, item => done(item)));
            Assert.Equal(user.Guid, again.Guid);

            // A ticket the server never issued is refused inside the item, not by a thrown
            // exception.
            var unknown = Wait<UserItem>(done => WeChatOfficialAccountsManager.UserInfoAsync(new WeChatScanUserItem { Ticket = "none" }, item => done(item)));
            Assert.Equal("2:票据无效", unknown.ExceptionMessage);
        }

        [Fact]
        public void CallWebApiPostsAndTurnsServiceErrorsIntoExceptions()
        {
            // ServerUrl from the app config plus the controller path; the action name is passed to
            // CallWebApi separately.
            var url = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"] + "/api/UserRegister";
            var email = Unique() + "@example.com";
            using (var client = new HttpClient())
            {
                // .Result blocks on the Task. Unlike the managers, CallWebApi returns the entity
                // itself and reports failures by faulting its Task.
                var user = BaseClient2.CallWebApi(client, new UserItem { Email = email, Password = "p" }, url, "RegisterEmailUser", "YOUR_APP_KEY").Result;
                Assert.Equal(email, user.Email);

                // .Result wraps the fault in an AggregateException, so the server's message about
                // the wrong app key is read from InnerException.
                var refused = Assert.Throws<AggregateException>(() => BaseClient2.CallWebApi(client, new UserItem { Email = email }, url, "RegisterEmailUser", "wrong").Result);
                Assert.Equal("2:appKey无效", refused.InnerException.Message);

                // Nothing in the test setup answers HTTP on loopback port 9, so the inner
                // exception is the HttpClient's own HttpRequestException, not a server message.
                var nobody = Assert.Throws<AggregateException>(() => BaseClient2.CallWebApi(client, new UserItem(), "http://127.0.0.1:9/", "RegisterEmailUser", "YOUR_APP_KEY").Result);
                Assert.IsType<HttpRequestException>(nobody.InnerException);

                // GetAwaiter().GetResult() rethrows the Task's own exception rather than an
                // AggregateException, so a blank action name shows up directly as
                // ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => BaseClient2.CallWebApi(client, new UserItem(), url, " ", "YOUR_APP_KEY").GetAwaiter().GetResult());
            }
        }
    }
}
