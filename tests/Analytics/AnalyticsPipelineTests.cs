using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Config;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http;
using Rentevia.Stubs.Analytics;
using Rentevia.UI.Analytics;
using Xunit;
using Random = Fenvivia.Common.Cryptography.Random;

namespace Rentevia.Tests.Analytics
{
    /// <summary>
    /// The analytics pipe chain as AbstractAnalyticsService builds it, sending to the loopback
    /// stand-in of the analytics server. The Persister is left out of the chain: it writes through
    /// AlphaFS (kernel32), which does not run under Mono.
    /// </summary>
    public class AnalyticsPipelineTests : IDisposable
    {
        private const string Token = "analytics-secret", Environment = "Rentevia";
        private readonly AnalyticsServerStandIn _server = new AnalyticsServerStandIn(Token, Environment);
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public AnalyticsPipelineTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        public void Dispose()
        {
            _cts.Cancel();
            _server.Dispose();
        }

        private PipeChainFactory Chain(IAesKey key, int bulkSize)
        {
            var factory = new PipeChainFactory(_cts.Token);
            factory.AddChangeFilter();
            if (key != null)
                factory.AddEncryptor(key);
            factory.AddBulker(bulkSize, 100).AddExponentialBackoff()
                .CreateAnalyticsEndPoint(new HttpClient(), _server.Url, Token, Environment);
            return factory;
        }

        [Fact]
        public void TrackedActivityArrivesWithTheUserEncrypted()
        {
            var key = new AesKey(Random.GetBytes(64));
            Activity.StaticUserData = new UserData { UserId = "user-1", DeviceId = "device-1", AppVersion = "1.0" };
            Activity.EntryPoint = EntryPoint.Create(Chain(key, 2), () => true, _cts.Token);

            Activity.TrackAlways(new MountActivity());
            Activity.TrackAlways(new ChangeViewActivity("Settings"));
            Assert.True(SpinWait.SpinUntil(() => _server.Activities.Count >= 2, TimeSpan.FromSeconds(60)));

            Assert.Equal(new[] { "Mount_Success", "Change_View" }, _server.Activities.Select(a => (string)a["activityName"]));
            var user = _server.Activities[0]["userData"];
            Assert.Equal("1.0", (string)user["bcVersion"]);
            var userId = (string)user["userId"];
            Assert.NotEqual("user-1", userId);
            Assert.Equal(userId, (string)_server.Activities[1]["userData"]["userId"]);

            // IV (the first 16 bytes of SHA-256 over the value and the hashing key) in front of
            // the authenticated cipher text.
            var sent = Convert.FromBase64String(userId);
            var iv = sent.Take(16).ToArray();
            Assert.Equal(HashUtils.ComputeSHA256Hash(CommonUtils.Combine(Encoding.UTF8.GetBytes("user-1"), key.ForHashing)).Take(16), iv);
            var aes = CryptoServiceProviderFactory.Create(key, CipherMode.CBC, PaddingMode.PKCS7);
            aes.Iv = iv;
            Assert.Equal("user-1", Encoding.UTF8.GetString(aes.DecryptAuthenticated(sent.Skip(16).ToArray())));
        }

        [Fact]
        public void UnchangedActivityIsSentOnceUnlessTrackedAlways()
        {
            var chain = Chain(null, 1).CreatePipeChain();

            chain.Receive(new Activity(new ChangeViewActivity("Main"), true));
            chain.Receive(new Activity(new ChangeViewActivity("Main"), true));
            chain.Receive(new Activity(new ChangeViewActivity("Help"), true));
            chain.Receive(new Activity(new ChangeViewActivity("Help"), false));

            Assert.Equal(new[] { "Main", "Help", "Help" }, _server.Activities.Select(a => (string)a["activityData"]["view"]));
        }

        [Fact]
        public void TooManyRequestsBacksOffAndSendsTheBatchAgainLater()
        {
            _server.RequestLimit = 0;
            var backoff = new ExponentialBackoff<IList<Activity>>(new SecAnalyticsOperator(new HttpClient(), _server.Url, Token, Environment), _cts.Token) { DelayInSeconds = 1 };
            var bulker = new Bulker<Activity>(backoff, 1, 100);

            bulker.Receive(new Activity(new SimpleNamedActivity("first"), false));
            Assert.Equal(new[] { 429 }, _server.Answers);

            // While backing off nothing is sent, and the refused batch stays in the Bulker.
            _server.RequestLimit = int.MaxValue;
            bulker.Receive(new Activity(new SimpleNamedActivity("second"), false));
            Assert.Single(_server.Answers);

            // The back-off ends when its wait is over: the delay then doubles.
            Assert.True(SpinWait.SpinUntil(() => backoff.DelayInSeconds == 2, TimeSpan.FromSeconds(60)));
            bulker.Receive(new Activity(new SimpleNamedActivity("third"), false));
            Assert.Equal(new[] { 429, 201 }, _server.Answers);
            Assert.Equal("first", (string)Assert.Single(_server.Activities)["activityName"]);
        }

        [Fact]
        public void ActivitiesStillQueuedAtShutdownAreAllDelivered()
        {
            var stop = new CancellationTokenSource();
            var receiver = new HoldingReceiver { Hold = stop.Token };
            var entryPoint = EntryPoint.Create(receiver, () => true, stop.Token);

            entryPoint.Track(new Activity(new SimpleNamedActivity("0"), false));
            Assert.True(SpinWait.SpinUntil(() => receiver.Holding, TimeSpan.FromSeconds(30)));
            for (var i = 1; i <= 6; i++)
                entryPoint.Track(new Activity(new SimpleNamedActivity(i.ToString()), false));
            stop.Cancel();

            Assert.True(entryPoint.Runner.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(7, receiver.Received.Count);
        }

        /// <summary>
        /// A chain whose first Receive waits for the shutdown, so the rest stay queued.
        /// </summary>
        private class HoldingReceiver : IPipeChainFactory, IReceiver<Activity>
        {
            public readonly List<Activity> Received = new List<Activity>();
            public CancellationToken Hold;
            public volatile bool Holding;

            public EventHandler<DataProcessedEventArgs> DataProcessedEventHandler { get; set; }

            public void Receive(Activity activity)
            {
                Holding = true;
                Hold.WaitHandle.WaitOne();
                Received.Add(activity);
            }

            public IReceiver<Activity> CreatePipeChain() => this;
            public IPipeChainFactory AddEncryptor(IAesKey key) => this;
            public IPipeChainFactory AddPersister(string filePath, int maxItemCount) => this;
            public IPipeChainFactory AddBulker(int chunkSize, int maxitemCount) => this;
            public IPipeChainFactory AddChangeFilter() => this;
            public IPipeChainFactory AddExponentialBackoff() => this;
            public void CreateAnalyticsEndPoint(IHttpClient client, string url, string authToken, string environmentToken) { }
        }
    }
}
