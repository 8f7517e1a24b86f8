/*
 * Tests GameMatch only through its public members. Each match is built with Settings.Of, a
 * question is taken off the board with Answer, and its result is passed to HandleQuestionResult.
 * The tests check the board of every round, how a result changes the score, and how the turn moves
 * between players.
 */
using System.Linq;
using BQuiz.Game;
using Xunit;

namespace BQuiz.Tests
{
    public class GameMatchTests
    {
        /// <summary>
        /// Takes the first question still available on the board and marks it chosen on the match.
        /// It then builds a one-try result for the player whose turn it is, but does not hand it
        /// in, so the caller decides when HandleQuestionResult sees it.
        /// </summary>
        private static RoundQuestionResult Answer(GameMatch match, bool isCorrect)
        {
            var roundQuestion = match.CurrentQuestions.First(x => x.IsAvailable);
            match.QuestionChosen(roundQuestion);

            return new RoundQuestionResult() { RoundQuestion = roundQuestion, Player = match.CurrentPlayer, IsCorrect = isCorrect, NumberOfTries = 1 };
        }

        [Fact]
        public void EveryRoundShowsAFullBoardWorth10To50ByLevelAndMovesOnAtQuestionsPerRound()
        {
            // With five questions per round, the first four results of a round return true and
            // keep the round number. The fifth returns true only while a later round remains.
            var match = new GameMatch(Settings.Of(players: 2, rounds: 6, questionsPerRound: 5));

            for (var round = 1; round <= 6; round++)
            {
                Assert.Equal(round, match.RoundNumber);
                var board = match.CurrentQuestions;
                // 25 slots are five categories of five questions each, so category c fills slots
                // c*5 to c*5+4; category 2, for example, fills slots 10 to 14.
                Assert.Equal(25, board.Length);
                for (var category = 0; category < 5; category++)
                {
                    var questions = board.Skip(category * 5).Take(5).ToList();
                    Assert.Equal(new[] { 10, 20, 30, 40, 50 }, questions.Select(x => x.Value));
                    Assert.Equal(questions.Select(x => x.Question.Level).OrderBy(x => x), questions.Select(x => x.Question.Level));
                    // Because levels must be at least the round number, only level 6 questions can
                    // fill the board in round 6.
                    Assert.All(questions, x => Assert.True(x.Question.Level >= round));
                    Assert.Single(questions.Select(x => x.Question.CategoryId).Distinct());
                }

                for (var question = 1; question < 5; question++)
                {
                    Assert.True(match.HandleQuestionResult(Answer(match, true)));
                    Assert.Equal(round, match.RoundNumber);
                }

                // Only the fifth answer of round 6 returns false, which ends the match.
                Assert.Equal(round < 6, match.HandleQuestionResult(Answer(match, true)));
            }

            // Once the match is over, both are null, so callers cannot read a current player or a
            // board after the end.
            Assert.Null(match.CurrentPlayer);
            Assert.Null(match.CurrentQuestions);
        }

        /// <summary>
        /// Each row gives the score sign: a correct answer adds the value, a wrong one costs
        /// nothing, and a wrong one with the penalty subtracts the value.
        /// </summary>
        [Theory]
        [InlineData(true, false, 1)]
        [InlineData(false, false, 0)]
        [InlineData(false, true, -1)]
        public void CorrectAnswerAddsTheValueAndWrongOneCostsItOnlyWithPenalty(bool isCorrect, bool wrongAnswerPenalty, int sign)
        {
            var match = new GameMatch(Settings.Of(players: 2, wrongAnswerPenalty: wrongAnswerPenalty));
            // Taken before the result is handled, because handling it passes the turn to the next
            // player.
            var player = match.CurrentPlayer;
            var result = Answer(match, isCorrect);

            match.HandleQuestionResult(result);

            Assert.Equal(sign * result.RoundQuestion.Value, player.Score);
            // A nonzero value keeps the 0 row from passing for the wrong reason.
            Assert.NotEqual(0, result.RoundQuestion.Value);
        }

        [Fact]
        public void TurnPassesToTheNextPlayerAndWraps()
        {
            // Twenty questions per round keep all three answers inside round 1. Wrong answers
            // without a penalty leave every score at 0, so only the turn changes.
            var match = new GameMatch(Settings.Of(players: 3, questionsPerRound: 20));

            foreach (var expected in new[] { 1, 2, 0 })
            {
                match.HandleQuestionResult(Answer(match, false));
                Assert.Same(match.PlayerList[expected], match.CurrentPlayer);
            }
        }
    }
}
