using System;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Net45.Helpers;
using Fenvivia.Common.Serialization;
using Xunit;

namespace Rentevia.Tests.Common
{
    public class HelpersTests
    {
        [Fact]
        public void AListIsFramedWithOneWidthForEveryRow()
        {
            var text = new ListBuilder("Groups", "{0,-20} {1,5}").Add("name", "value").Add("admin", true).AddSeparator("members").Add("none", null).Evaluate();

            var lines = text.Split(new[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(6, lines.Length);
            Assert.Single(lines.Select(line => line.Length).Distinct());
            Assert.Contains("+ admin                 true  +", lines);
            Assert.Contains("(null)", lines[4]);
            // The default format aligns the name left and the value right.
            Assert.Contains("name".PadRight(45) + "value".PadLeft(24), new ListBuilder().Add("name", "value").Evaluate());
        }

        [Fact]
        public void ACallThatOutlastsItsTimeIsCancelled()
        {
            Assert.Equal(7, TaskHelper.ExecuteOnNewTask(1000, token => 7));
            Assert.Throws<OperationCanceledException>(() => TaskHelper.ExecuteOnNewTask(50, token => token.WaitHandle.WaitOne(5000)));
            Assert.Throws<InvalidOperationException>(() => TaskHelper.ExecuteOnNewTask<int>(1000, token => throw new InvalidOperationException()));
        }

        [Fact]
        public void JsonIntegersBeyondTheIntRangeKeepTheirValue()
        {
            var json = JsonParser.Instance.ReadDictionary("{\"size\": 4294967296, \"count\": 7}");

            Assert.Equal(4294967296L, json["size"]);
            Assert.Equal(7, json["count"]);
        }
    }
}
