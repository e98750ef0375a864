using System.IO;
using System.Threading.Tasks;
using RenbeBex.LocalDB;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Client.ContentsService;
using Xunit;

namespace RenbeBex.Tests.Core
{
    /// <summary>The rules the services rest on: how the clients read the portal's answers, the local database.</summary>
    public class CoreServicesTests
    {
        /// <summary>
        /// A client for a route the portal does not serve, so the test can see how a failed HTTP
        /// status becomes a result.
        /// </summary>
        private class MissingClient : ClientBase
        {
            public Task<ApiResultG<int>> CallAsync() => GetAsync<int>("/api/Missing/Call", default);
        }

        [Fact]
        public async Task ClientsReadAnswersAndFailedCalls()
        {
            Host.Platform.Init();
            var client = new AppVersionClient();
            var supported = await client.GetVersionInfoByOSAsync("android", "99");
            Assert.Equal("RES00", supported.ResultCode);
            Assert.True(supported.ResultObject);
            // Only the version differs from the call above, so the true or false answer comes from
            // the version number alone.
            Assert.False((await client.GetVersionInfoByOSAsync("android", "0.1")).ResultObject);

            // A route the portal does not serve: the failed status gives no code and its message.
            var failed = await new MissingClient().CallAsync();
            Assert.Null(failed.ResultCode);
            Assert.Contains("No route", failed.ResultMessage);
        }

        [Fact]
        public void LocalDatabaseOpensWithItsTables()
        {
            // A fresh random folder per run, so the table check never sees a database file left by
            // an earlier run.
            var folder = Path.Combine(Path.GetTempPath(), "RenbeBexTests", Path.GetRandomFileName());
            // Set before LocalDBHelper is built, because the file is expected to appear in this
            // folder.
            Xamarin.Essentials.FileSystem.AppDataDirectory = folder;
            Directory.CreateDirectory(folder);
            var db = new LocalDBHelper().Database;
            Assert.True(File.Exists(Path.Combine(folder, LocalDBHelper.FileName)));
            foreach (var table in new[] { "UserLocalInfo", "DeviceLocalInfo", "LocalNote" })
                Assert.Equal(1, db.ExecuteScalar<int>("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = ?", table));
            // Closed so the database file is not held open after the test.
            db.Close();
        }
    }
}
