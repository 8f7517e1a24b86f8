/*
 * Drives VMRespondQuestion directly with the first question on the board of a fresh two-player
 * match that gives two seconds to answer. The constructor sets up each test and waits until
 * answering opens. Each test then types into UserAnswer and checks the question status, the result
 * and the timers. The waits are real, so a test can take several seconds.
 */
using System;
using System.Linq;
using System.Threading;
using BQuiz.Game;
using BQuiz.WPF.ViewModels;
using Xunit;

namespace BQuiz.Tests
{
    public class VMRespondQuestionTests
    {
        private readonly GameMatch _match;
        private readonly RoundQuestion _question;
        private readonly VMRespondQuestion _viewModel;

        public VMRespondQuestionTests()
        {
            // Two seconds to answer keep the timeout test short.
            var settings = Settings.Of(players: 2, timeToAnswer: 2);
            this._match = new GameMatch(settings);
            // Taken straight from the board without QuestionChosen, so the turn and the scores
            // stay as the match started them.
            this._question = this._match.CurrentQuestions[0];
            this._viewModel = VMLocator.VMRespondQuestion;
            // Same order as the RespondQuestion message that VMRound sends: settings, match,
            // question.
            this._viewModel.Parameters = new object[] { settings, this._match, this._question };

            // Answering opens one second after the question is shown.
            Assert.True(SpinWait.SpinUntil(() => this._viewModel.CanAnswer, TimeSpan.FromSeconds(5)));
        }

        /// <summary>
        /// Answers pairs each letter with its answer; this returns the letter of the first answer
        /// that is correct or wrong as asked.
        /// </summary>
        private char LetterOf(bool isCorrect)
        {
            return this._question.Answers.First(x => x.Item2.IsCorrect == isCorrect).Item1;
        }

        private RoundQuestionResult WaitForResult()
        {
            // The view closes five seconds after the question ends.
            Assert.True(SpinWait.SpinUntil(() => this._viewModel.DialogResult == true, TimeSpan.FromSeconds(10)));
            // The view model's result value is read as a RoundQuestionResult.
            return (RoundQuestionResult)this._viewModel.ResultValue;
        }

        [Fact]
        public void TypingTheCorrectLetterEndsTheQuestionCorrectAndInvalidKeysCountNoTry()
        {
            // 'E' lies beyond A to D and '1' is no letter. Both are cleared and leave the question
            // unanswered, so no try is counted.
            this._viewModel.UserAnswer = "E";
            Assert.Equal(string.Empty, this._viewModel.UserAnswer);
            this._viewModel.UserAnswer = "1";
            Assert.Equal(string.Empty, this._viewModel.UserAnswer);
            Assert.Equal(VMRespondQuestion.QuestionStatusEnum.UnAnswered, this._viewModel.QuestionStatus);

            // A lower-case letter is accepted as well.
            this._viewModel.UserAnswer = char.ToLower(LetterOf(true)).ToString();

            Assert.Equal(VMRespondQuestion.QuestionStatusEnum.Correct, this._viewModel.QuestionStatus);
            Assert.False(this._viewModel.CanAnswer);
            var result = WaitForResult();
            Assert.True(result.IsCorrect);
            // No result was handed to the match, so the player in the result is still the current
            // one.
            Assert.Same(this._match.CurrentPlayer, result.Player);
            Assert.Same(this._question, result.RoundQuestion);
            Assert.Equal(1, result.NumberOfTries);
        }

        [Fact]
        public void WrongLetterWithOneTryEndsTheQuestionIncorrect()
        {
            var letter = LetterOf(false);

            this._viewModel.UserAnswer = letter.ToString();

            var answer = this._question.Answers.Single(x => x.Item1 == letter);
            Assert.Equal(VMRespondQuestion.QuestionStatusEnum.Incorrect, this._viewModel.QuestionStatus);
            // AnswerStatus is indexed by letter minus 'A', so 'C' is at 2.
            Assert.Equal(VMRespondQuestion.AnswerStatusEnum.Incorrect, this._viewModel.AnswerStatus[letter - 'A']);
            // Settings.Of allows one try, so this single wrong letter ends the question.
            Assert.Same(answer.Item2, Assert.Single(this._viewModel.WrongAnswers));
            Assert.False(this._viewModel.CanAnswer);
        }

        [Fact]
        public void RunningOutOfTimeEndsTheQuestionTimedOut()
        {
            // Nothing is typed: two seconds to answer plus five before closing fit inside the
            // ten-second wait.
            var result = WaitForResult();

            Assert.Equal(VMRespondQuestion.QuestionStatusEnum.TimedOut, this._viewModel.QuestionStatus);
            Assert.False(result.IsCorrect);
            Assert.Same(this._match.CurrentPlayer, result.Player);
            Assert.Equal(0, this._viewModel.TimerSecondsLeft);
        }
    }
}
