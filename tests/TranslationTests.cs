/*
 * Translations, through the player's scenes against the server stand-in: the tutorial's labels
 * carry localisation keys and show the server's text for the player's language; a key the
 * language has no text for leaves the label as it was and is logged.
 */
using System.IO;
using System.Linq;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class TranslationTests
    {
        private static readonly string[] ToTheTutorial = Journey.ToFirstMatch.Concat(new[]
        {
            "click ShootAI.AimAt 5 0.5", Journey.Goal, "wait 4", "screen"
        }).ToArray();

        [Fact]
        public void TutorialLabelsShowTheTextsOfTheirKeys()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, ToTheTutorial);

                Assert.Matches(@"_shotHint: Swipe across the goal to shoot\s+_goalkeeperHint: Swipe to dive for the ball", output);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void AKeyWithoutATextLeavesTheLabelAndIsLogged()
        {
            JObject data = JObject.Parse(File.ReadAllText(ServerSettings.DefaultDataFile));
            ((JObject)data["languages"][0]["texts"]).Remove("key83");
            string dataFile = Path.Combine(PlayerRun.NewDataFolder(), "data.json");
            File.WriteAllText(dataFile, data.ToString());

            using (var server = TestServer.Start(settings => settings.DataFile = dataFile))
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, ToTheTutorial);

                Assert.Contains("Error: [LocalisationController][Initialize]Key - 'key83' not contains!", output);
                Assert.Matches(@"_shotHint: Swipe across the goal to shoot\s+_goalkeeperHint: SWIPE TO SAVE", output);
            }
        }
    }
}
