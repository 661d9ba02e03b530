/*
 * The options and the country, through the player's scenes against the server stand-in: the
 * options show the player, the country, the ranking and the season; the sound button switches the
 * sound and the choice is kept across a restart; the new-game button is usable only while a cup is
 * saved; choosing a country sends it and every screen shows the new one.
 */
using System.Text.RegularExpressions;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OptionsShowThePlayerAndKeepTheSoundChoiceAndAllowANewGameOnlyWithASavedCup()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            string first = PlayerRun.Play(data, players,
                "wait 3", "click LoginScreen.Close", "click StartScreen.OnOptionsButtonClicked", "screen",
                "press _startNewGameButton", "press _soundButton", "screen", "click OptionsScreen.Close",
                "click StartScreen.OnStartButtonClicked", "wait 1", "click UIInputHandler.OnBackToStartScreenButtonClicked",
                "click StartScreen.OnOptionsButtonClicked", "press _startNewGameButton",
                "click OptionsScreen.OnStartNewGameButtonClicked", "screen");

            Assert.Matches(@"screen Options\s+_daysLeftHolder: \d+ DAYS LEFT\s+_nameHolder: SEASON 4\s+_buttonTextHolder: SOUND ON\s+_nameHolder: player1001\s+_countryNameHolder: England\s+_ratingValueHolder: 0", first);
            Assert.Matches(@"Sound off\s+screen Options\s+_daysLeftHolder: \d+ DAYS LEFT\s+_nameHolder: SEASON 4\s+_buttonTextHolder: SOUND OFF", first);
            // Refused before the cup is saved, taken after.
            Assert.Single(Regex.Matches(first, "button _startNewGameButton is not interactable"));
            Assert.Contains("screen NewGameWarningScreen", first);
            Assert.DoesNotContain("Error:", first);

            string second = PlayerRun.Play(data, players,
                "wait 3", "click LoginScreen.Close", "click StartScreen.OnOptionsButtonClicked", "screen");

            Assert.Matches(@"Sound off\s+screen Options\s+_daysLeftHolder: \d+ DAYS LEFT\s+_nameHolder: SEASON 4\s+_buttonTextHolder: SOUND OFF", second);
            Assert.DoesNotContain("Sound on", second);
        }

        [Fact]
        public void ChoosingACountrySendsItAndTheLoginAndOptionsShowIt()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            string output = PlayerRun.Play(data, players,
                "wait 3", "click LoginScreen.OnChangeCountryButtonClicked", "screen", "press _selectButton 3", "wait 1", "screen",
                "click LoginScreen.Close", "click StartScreen.OnOptionsButtonClicked", "screen");

            Assert.Matches(@"screen CountrySelectionScreen\s+_nameHolder: England\s+_nameHolder: Germany\s+_nameHolder: France\s+_nameHolder: Spain\s+_nameHolder: Italy\s+_nameHolder: Brazil\s+_nameHolder: Argentina\s+_nameHolder: United States", output);
            // The country rankings are reloaded: France's players only.
            Assert.Contains("{\"data\":[{\"name\":\"player104\",\"ranking\":290,\"position\":1}", output);
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: player1001\s+_countryNameHolder: France", output);
            Assert.Matches(@"screen Options[^:]*: \d+ DAYS LEFT\s+_nameHolder: SEASON 4\s+_buttonTextHolder: SOUND ON\s+_nameHolder: player1001\s+_countryNameHolder: France", output);
            Assert.DoesNotContain("Error:", output);

            // A restart reads the country the server now holds and the rankings of that country.
            string second = PlayerRun.Play(data, players, "wait 3", "screen", "click LoginScreen.Close", "click StartScreen.OnRatingButtonClicked", "press Tab1", "screen");

            Assert.Matches(@"screen LoginScreen\s+_nameHolder: \w+\s+_countryNameHolder: France", second);
            Assert.Matches(@"screen RatingScreen\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: player104", second);
        }
    }
}
