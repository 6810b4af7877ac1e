/*
 * Tests the syneTia helpers directly, without the web server. The areas covered are request-header
 * signing, Base64 and name ordering, app.config writes, cookies on System.Web objects, shell
 * commands, opening paths through explorer, and the browser emulation registry value. Md5 rebuilds
 * each expected signature on its own, so SignHeader is checked against a value it did not compute.
 * Several tests reach outside the process: they write to the test's own config file and change
 * PATH for the length of one test. They also start child processes through sh, chmod and mono, and
 * read and delete a registry value that a child wrote.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Microsoft.Win32;
using syneTia;
using Xunit;

namespace Tests
{
    // The helper library syneTia.
    public class SyneTiaTests
    {
        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                // Lowercase hex of the UTF-8 MD5 digest, two characters per byte, so 16 bytes give
                // the 32 characters the signature header is compared with.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        [Fact]
        public void SignHeaderSignsSortedPairsBetweenTheKeyAndSignsAgainInPlace()
        {
            var header = new Dictionary<string, string> { { "Other", "kept" } };
            // The signature covers Action, Appid and Timestamp, sorted by name, joined as
            // key=value pairs with &, wrapped in the key on both sides and hashed. Action is
            // signed but never added as a header.
            BaseClientHelper.SignHeader(header, "a1", "k", "get");
            var timestamp = header["norriNia-Timestamp"];
            Assert.Equal("a1", header["norriNia-Appid"]);
            Assert.Equal(Md5("knorriNia-Action=get&norriNia-Appid=a1&norriNia-Timestamp=" + timestamp + "k"), header["norriNia-Signature"]);
            // The timestamp is Unix milliseconds, taken within the last minute.
            Assert.InRange(long.Parse(timestamp), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());

            // Signing the same dictionary again overwrites its three entries in place, so the
            // count stays at Other plus three and Other keeps its value.
            BaseClientHelper.SignHeader(header, "a2", "k", "put");
            Assert.Equal(4, header.Count);
            Assert.Equal(Md5("knorriNia-Action=put&norriNia-Appid=a2&norriNia-Timestamp=" + header["norriNia-Timestamp"] + "k"), header["norriNia-Signature"]);

            // The CommonParamModel overload builds a new dictionary holding just the three signed
            // headers.
            var made = BaseClientHelper.SignHeader(new CommonParamModel { Appid = "a1", AppKey = "k", ActionName = "get" });
            Assert.Equal(3, made.Count);
            Assert.Equal(Md5("knorriNia-Action=get&norriNia-Appid=a1&norriNia-Timestamp=" + made["norriNia-Timestamp"] + "k"), made["norriNia-Signature"]);
            Assert.Throws<NullReferenceException>(() => BaseClientHelper.SignHeader(null));
        }

        [Fact]
        public void Base64RoundTripsWithTheSameEncodingAndNamesSortOrdinally()
        {
            // The no-encoding forms must round-trip with each other. With Encoding.UTF8, the
            // output equals Convert.ToBase64String of the UTF-8 bytes.
            Assert.Equal("字体", Base64Coder.FromBase64(Base64Coder.ToBase64("字体")));
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("字体")), Base64Coder.ToBase64("字体", Encoding.UTF8));
            Assert.Equal("字体", Base64Coder.FromBase64(Base64Coder.ToBase64("字体", Encoding.UTF8), Encoding.UTF8));
            // Input that is not valid Base64 gives null rather than an exception.
            Assert.Null(Base64Coder.FromBase64("not base64!"));

            var names = new List<string> { "b", "Z", null, "a" };
            // null sorts first and the rest compare ordinally, so upper-case "Z" (0x5A) sorts
            // before "a" (0x61).
            names.Sort(new NameComparer());
            Assert.Equal(new[] { null, "Z", "a", "b" }, names);
        }

        // Mono's ConfigurationManager does not reload a section that was read before, even after
        // RefreshSection, so what was written is read back from the file.
        private static string Saved(string key)
        {
            // Settings[key] is null for a missing key, and ?. then returns null instead of
            // throwing.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key]?.Value;
        }

        [Fact]
        public void AppSettingsAreInsertedOnceAndUpdated()
        {
            // A new key for each run, since inserted settings stay in the config file afterwards.
            var key = "k" + Guid.NewGuid().ToString("N");
            Assert.True(ConfigurationManagerReaderWriter.InsertAppSetting(key, "1"));
            Assert.Equal("1", Saved(key));
            // InsertAppSetting refuses a key that already exists and leaves its value as it was,
            // which the comparison with the loaded ServerUrl confirms.
            Assert.False(ConfigurationManagerReaderWriter.InsertAppSetting("ServerUrl", "elsewhere"));
            Assert.Equal(ConfigurationManager.AppSettings["ServerUrl"], Saved("ServerUrl"));

            Assert.True(ConfigurationManagerReaderWriter.UpdateAppSetting(key, "3"));
            Assert.Equal("3", Saved(key));

            // Key and value arrays of different lengths are refused. With a repeated key, the
            // later value wins: key ends up with "6", not "4".
            Assert.False(ConfigurationManagerReaderWriter.UpdateAppSettings(new[] { key }, new string[0]));
            Assert.True(ConfigurationManagerReaderWriter.UpdateAppSettings(new[] { key, key + "b", key }, new[] { "4", "5", "6" }));
            Assert.Equal("6", Saved(key));
            Assert.Equal("5", Saved(key + "b"));
        }

        [Fact]
        public void CookiesAreWrittenReadAndDeleted()
        {
            // Under Mono, System.Web's request objects leave this domain's appSettings empty, so
            // the cookies are handled in a domain of their own.
            var domain = AppDomain.CreateDomain("cookies", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack is given a static method, so nothing from this instance has to cross
                // into the new domain. A failed assertion inside it comes back through the call.
                domain.DoCallBack(Cookies);
            }
            finally
            {
                // Unloaded in finally, so the domain goes away even when an assertion inside
                // Cookies fails.
                AppDomain.Unload(domain);
            }
        }

        private static void Cookies()
        {
            var response = new HttpResponse(new StringWriter());
            // The second write with the same name replaces the first: one "user" cookie remains,
            // holding "b". Its Expires must lie within 0.1 day before seven days from now.
            CookieReaderWriter.WriteCookie(response, "user", "a", 7);
            CookieReaderWriter.WriteCookie(response, "user", "b");
            Assert.Equal("b", CookieReaderWriter.ReadCookie(response, "user"));
            Assert.Null(CookieReaderWriter.ReadCookie(response, "none"));
            Assert.Equal(new[] { "user" }, response.Cookies.AllKeys);
            Assert.InRange(response.Cookies["user"].Expires, DateTime.Now.AddDays(6.9), DateTime.Now.AddDays(7));

            // Reading through an HttpContext looks at its request's cookies, where "c" was added,
            // not at its response.
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            context.Request.Cookies.Add(new HttpCookie("user", "c"));
            Assert.Equal("c", CookieReaderWriter.ReadCookie(context, "user"));
            Assert.Null(CookieReaderWriter.ReadCookie(context, "none"));

            // DeleteCookie gives the response cookie an Expires more than a day in the past.
            CookieReaderWriter.DeleteCookie(context, "user");
            Assert.True(context.Response.Cookies["user"].Expires < DateTime.Now.AddDays(-1));
        }

        [Fact]
        public void CommandsRunAndHandBackTheirOutput()
        {
            // RunCmd returns the whole standard output, trailing newline included, while
            // RunCmdScript hands back a reader over it.
            Assert.Equal("hi\n", CmdExecuter.RunCmd("sh", "-c \"echo hi\""));
            Assert.Equal("one", CmdExecuter.RunCmdScript("sh", "-c \"echo one\"").ReadLine());
            // A program that cannot be found surfaces as Process.Start's Win32Exception, passed
            // through by RunCmd.
            Assert.Throws<System.ComponentModel.Win32Exception>(() => CmdExecuter.RunCmd("no-such-command", ""));

            // More output or error than a pipe holds is drained while the command runs.
            var large = DrateRexTests.Wait<string>(done => ThreadPool.QueueUserWorkItem(_ => done(CmdExecuter.RunCmdScript("sh", "-c \"seq 100000; seq 100000 >&2\"").ReadToEnd())));
            Assert.EndsWith("\n99999\n100000\n", large);
            // Only standard output comes back; the flood on standard error must not hold up the
            // final echo.
            var noisy = DrateRexTests.Wait<string>(done => ThreadPool.QueueUserWorkItem(_ => done(CmdExecuter.RunCmd("sh", "-c \"seq 100000 >&2; echo done\""))));
            Assert.Equal("done\n", noisy);

            var line = DrateRexTests.Wait<string>(done => CmdExecuter.RunCmdScriptAsync("sh", "-c \"echo two\"", reader => done(reader.ReadLine())));
            Assert.Equal("two", line);

            // For a program that cannot be found, the handler gets a null reader. That null is
            // mapped to a string here because Wait treats null as "not called yet".
            var failed = DrateRexTests.Wait<object>(done => CmdExecuter.RunCmdScriptAsync("no-such-command", "", reader => done(reader ?? (object)"no reader")));
            Assert.Equal("no reader", failed);
        }

        [Fact]
        public void FilesAndFoldersAreOpenedThroughExplorer()
        {
            // A stand-in explorer.exe on the PATH records what it was asked to open.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var log = Path.Combine(folder, "log");
            // A shell script named explorer.exe, so the .exe name resolves through PATH here. It
            // appends its arguments as one line to the log.
            File.WriteAllText(Path.Combine(folder, "explorer.exe"), "#!/bin/sh\necho \"$*\" >> " + log + "\n");
            Process.Start("chmod", "+x " + Path.Combine(folder, "explorer.exe")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first on the colon-separated PATH makes it win the lookup for
            // explorer.exe.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                CmdExecuter.OpenFile("/tmp/a.txt");
                CmdExecuter.OpenPathAndSelectFile("/tmp/b.txt");
                // The openings run without being awaited, so the loop polls up to 500 times, 10 ms
                // apart, until the log holds both lines.
                for (var i = 0; i < 500 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++) { Thread.Sleep(10); }
                // Sorted ordinally because the two processes may write in either order; the select
                // call passes "/select, " before the path.
                Assert.Equal(new[] { "/select, /tmp/b.txt", "/tmp/a.txt" }, File.ReadAllLines(log).OrderBy(l => l, StringComparer.Ordinal));
            }
            finally
            {
                // Restored in finally, so a failure does not leave this folder first on PATH for
                // later tests.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void BrowserEmulationIsWrittenUnderTheKey()
        {
            // A unique name per run, so the registry value it creates cannot be confused with one
            // left by another run.
            var process = "Tool" + Guid.NewGuid().ToString("N");
            // Under Mono a WebBrowser's finalizer has been seen to crash the process now and then,
            // so the call runs in a process of its own (Program.Main) and its exit is not judged.
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.exe") + "\" " + process) { UseShellExecute = false };
            // Only that the child exits within 60 seconds is checked, not its exit code.
            Assert.True(Process.Start(startInfo).WaitForExit(60000));
            using (var key = Registry.CurrentUser.OpenSubKey(Program.KeyName, true))
            {
                // The value is named after the process file with ".exe" and is deleted before the
                // assertion, so a failed check does not leave it behind. The false argument means
                // no exception is thrown if it is missing.
                var value = key.GetValue(process + ".exe");
                key.DeleteValue(process + ".exe", false);
                Assert.Contains(value, new object[] { 7000, 8888, 9999, 10001, 11001 });
            }
        }
    }
}
