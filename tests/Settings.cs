/*
 * Builds GameSettings for a turn-based match with players "Player 1" to "Player n", whose ids run
 * from 1 to n and who all start at level 1. Each question allows one try and ten seconds of
 * reading.
 */
using System.Collections.Generic;
using BQuiz.Game;

namespace BQuiz.Tests
{
    /// <summary>
    /// Match settings for the tests, as the setup screen builds them.
    /// </summary>
    public static class Settings
    {
        public static GameSettings Of(int players, int rounds = 1, int questionsPerRound = 5, int timeToAnswer = 10, bool wrongAnswerPenalty = false)
        {
            var playerList = new List<Player>();
            for (var i = 1; i <= players; i++)
            {
                // VMRound's titles read these names back, for example "Player 1's turn".
                playerList.Add(new Player() { Id = i, Name = string.Format("Player {0}", i), Level = 1 });
            }

            return new GameSettings()
            {
                GameType = GameTypes.Turns,
                NumberOfRounds = rounds,
                QuestionsPerRound = questionsPerRound,
                TimeToReadQuestion = 10,
                TimeToAnswerQuestion = timeToAnswer,
                MaxTriesPerQuestion = 1,
                WrongAnswerPenalty = wrongAnswerPenalty,
                PlayerList = playerList
            };
        }
    }
}
